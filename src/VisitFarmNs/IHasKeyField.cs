namespace VisitFarmNs
{
	/// <summary>
	/// Class that is used as a generic Hash key searchable container for different types. You Must make sure that the
	/// Clas definition has the field Key with the following signature to ensure proper implementation of caching
	/// and table update strategies.
	/// 
	/// string Key {
	/// 	get;
	/// }
	/// 
	/// The string @Key returned should be unique across the Data Table in which
	/// this Container is stored in.
	/// </summary>
	public interface IHasKeyField<T>
	{
		/// <summary>
		/// The interface does not enforce uniqueness; each implementer must keep Key unique within
		/// its table, or caching and updates will collide.
		/// </summary>
		T Key { get; }
	}
}
