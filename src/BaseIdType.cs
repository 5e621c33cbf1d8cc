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
		return !ReferenceEquals(other, null) && EqualityComparer<T>.Default.Equals(value, other.value);
	}

	public override bool Equals(object obj) { return Equals(obj as TSelf); }

	public override int GetHashCode() { return value == null ? 0 : value.GetHashCode(); }

	public override string ToString() { return value == null ? "" : value.ToString(); }

	public static bool operator ==(BaseIdType<T, TSelf> a, BaseIdType<T, TSelf> b)
	{
		return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b as TSelf);
	}

	public static bool operator !=(BaseIdType<T, TSelf> a, BaseIdType<T, TSelf> b) { return !(a == b); }
}
