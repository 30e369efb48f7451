namespace CharacterCreator.Models.Items
{
	/// <summary>
	/// Gear entry with a free-text comment and an optional count.
	/// </summary>
	public class Equipment : Item
	{
		public string Comment { get; set; }
		public bool IsCounting { get; set; } = false;	//можно ли считать это снаряжение в количестве
		public int DefaultCount { get; set; }	//стандартное количество
	}
}
