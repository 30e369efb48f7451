/*
 * Holds the name, id, type, icon text and count of an inventory item for display, with every
 * setter going through the inherited SetField. Setting Type also overwrites Icon, so the icon
 * follows the type.
 */
using CharacterCreator.Services;
using EnumsNET;

namespace CharacterCreator.Models.Items;

public class DisplayedItem : Notifier
{
    private string name;
    public string Name
    {
        get { return name; }
        set { SetField( ref name, value ); }
    }

    private InventoryItemType type;
    public InventoryItemType Type
    {
        get { return type; }
        set 
        { 
            SetField( ref type, value );
            // Icon takes the text of the enum member's Description attribute, read through
            // EnumsNET.
            Icon = value.AsString( EnumFormat.Description );
        }
    }

    private string icon;
    public string Icon
    {
        get { return icon; }
        set { SetField( ref icon, value ); }
    }

    private string id;
    public string Id
    {
        get { return id; }
        set { SetField( ref id, value ); }
    }

    /// <summary>
    /// Starts at one, so an item whose count is never set shows a single unit.
    /// </summary>
    private int count = 1;
    public int Count
    {
        get { return count; }
        set { SetField( ref count, value ); }
    }
}
