/*
 * Holds the data shared by every item kind: id, names, tags, price, money, weight and HTML text.
 * Price and Money default to 0. None of these auto-properties raise change notifications.
 */
using CharacterCreator.Services;

namespace CharacterCreator.Models.Items
{
	public class Item : Notifier
	{
		public string Id
		{
			get;
			set;
		}
		public string Name
		{
			get;
			set;
		}
		public string OrigName
		{
			get;
			set;
		}
		public string CustomTags
		{
			get;
			set;
		}
		public int Price
		{
			get;
			set;
		} = 0;

		public int Money
		{
			get;
			set;
		} = 0;

		public float Weight
		{
			get;
			set;
		}
		public string HtmlText
		{
			get;
			set;
		}
		public string Tags
		{
			get;
			set;
		}
	}
}
