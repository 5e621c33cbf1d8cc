/*
 * Gives ids value equality and a plain JSON form. BaseIdType compares, hashes and prints an id by
 * its wrapped value, and TSelf keeps comparison to ids of one kind. The converter factory takes
 * any class deriving directly from BaseIdType, reads or writes only the value, and makes the id
 * through its parameterless constructor.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// An id compared by its value: two ids made apart from the same value are equal.
/// </summary>
[Serializable]
public class BaseIdType<T, TSelf> : IEquatable<TSelf> where TSelf : BaseIdType<T, TSelf>
{
	public T value;

	public BaseIdType() { }

	public BaseIdType(T value) { this.value = value; }

	public bool Equals(TSelf other)
	{
		// A null other is unequal; values compare with T's default comparer, so two ids both
		// holding null are equal.
		return !ReferenceEquals(other, null) && EqualityComparer<T>.Default.Equals(value, other.value);
	}

	public override bool Equals(object obj) { return Equals(obj as TSelf); }

	public override int GetHashCode() { return value == null ? 0 : value.GetHashCode(); }

	public override string ToString() { return value == null ? "" : value.ToString(); }

	public static bool operator ==(BaseIdType<T, TSelf> a, BaseIdType<T, TSelf> b)
	{
		// Two null references are equal; a b that is not a TSelf casts to null and so compares
		// unequal.
		return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b as TSelf);
	}

	public static bool operator !=(BaseIdType<T, TSelf> a, BaseIdType<T, TSelf> b) { return !(a == b); }
}

/// <summary>
/// Reads and writes an id as its plain value, so data files and saves say "Iowa" rather than an
/// object.
/// </summary>
public class BaseIdTypeJsonConverter : System.Text.Json.Serialization.JsonConverterFactory
{
	public override bool CanConvert(Type t) { return t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(BaseIdType<,>); }

	public override System.Text.Json.Serialization.JsonConverter CreateConverter(Type t, System.Text.Json.JsonSerializerOptions options)
	{
		// The converter takes the id's base type arguments, so EventSetId gets Converter<string,
		// EventSetId>.
		return (System.Text.Json.Serialization.JsonConverter)Activator.CreateInstance(typeof(Converter<,>).MakeGenericType(t.BaseType.GetGenericArguments()));
	}

	class Converter<T, TSelf> : System.Text.Json.Serialization.JsonConverter<TSelf> where TSelf : BaseIdType<T, TSelf>, new()
	{
		public override TSelf Read(ref System.Text.Json.Utf8JsonReader reader, Type t, System.Text.Json.JsonSerializerOptions options)
		{
			return new TSelf { value = System.Text.Json.JsonSerializer.Deserialize<T>(ref reader, options) };
		}

		public override void Write(System.Text.Json.Utf8JsonWriter writer, TSelf id, System.Text.Json.JsonSerializerOptions options)
		{
			System.Text.Json.JsonSerializer.Serialize(writer, id.value, options);
		}
	}
}
