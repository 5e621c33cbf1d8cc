namespace DORNEMEX.Types
{
	/// <summary>
	/// One instance per type, made on first use. The instance is set in this constructor, so a
	/// subclass's constructor body may already read Instance.
	/// </summary>
	public class Singleton<T> where T : class, new()
	{
		static T s_instance;

		protected Singleton()
		{
			s_instance = this as T;
		}

		public static T Instance
		{
			get
			{
				if (s_instance == null)
				{
					new T();
				}
				return s_instance;
			}
		}
	}
}
