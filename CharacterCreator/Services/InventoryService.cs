/*
 * Backs an inventory editor with three parts: a searchable catalogue of every item in the shared
 * DataBase, the character's inventory as shown on screen, and the matching InventoryItem records
 * in CurrentCharacterData. Each add or delete changes a shown entry and its record together and
 * then raises IsChanged. Each added entry keeps its record's Count in step through a
 * PropertyChanged handler. Items can be added from the catalogue selection through the commands,
 * by id through the public method, or as named simple things that are not in the catalogue.
 */
using System.Collections.ObjectModel;
using CharacterCreator.Models;
using CharacterCreator.Models.Items;
using CommonClasses;


namespace CharacterCreator.Services
{
    public class InventoryService:Notifier
    {
        CurrentCharacterData characterData;
        string searchText = string.Empty;
        ObservableCollection<DisplayedItem> allItems = new ObservableCollection<DisplayedItem>();
        ObservableCollection<DisplayedItem> displayedItems = new ObservableCollection<DisplayedItem>();
        ObservableCollection<DisplayedItem> inventoryContent = new ObservableCollection<DisplayedItem>();
        DisplayedItem selectedItem;
        DisplayedItem selectedInventoryItem;
        RelayCommand addToInventory;
        RelayCommand deleteFromInventory;
        DataBase dataBase ;

        public event Changed IsChanged;

        public string SearchText
        {
            get { return searchText; }
            set
            {
                SetField(ref searchText, value);
                // Clearing the text shows the full catalogue collection itself again, not a copy.
                if (value == string.Empty)
                {
                    DisplayedItems = allItems;
                    return;
                }

                // A text of one or two characters leaves DisplayedItems as it was. From three
                // characters on, a new collection holds the catalogue entries whose names contain
                // the text, ignoring case, so "SWO" matches "Shortsword".
                if (value.Length > 2)
                {
                    DisplayedItems =
                        new ObservableCollection<DisplayedItem>(allItems.Where(i => i.Name.ToLower().Contains(value.ToLower())).ToList());
                }
            }
        }

        public DisplayedItem SelectedItem
        {
            get { return selectedItem; }
            set { SetField(ref selectedItem, value); }
        }

        public ObservableCollection<DisplayedItem> DisplayedItems
        {
            get { return displayedItems; }
            set { SetField(ref displayedItems, value); }
        }

        public ObservableCollection<DisplayedItem> InventoryContent
        {
            get { return inventoryContent; }
            set { SetField(ref inventoryContent, value); }
        }

        public DisplayedItem SelectedInventoryItem
        {
            get { return selectedInventoryItem; }
            set { SetField(ref selectedInventoryItem, value); }
        }


        public RelayCommand AddToInventory => addToInventory ??= new RelayCommand(_ => AddItemToInventory());
        public RelayCommand DeleteFromInventory => deleteFromInventory ??= new RelayCommand(_ => DeleteItemFromInventory());


        public InventoryService(CurrentCharacterData characterData)
        {
            // The catalogue is filled in a fixed order: weapons, armors, tools, equipment, then
            // magic items. Each entry is tagged with its InventoryItemType and keeps its source
            // Id.
            dataBase = DataBase.GetInstance();
            foreach (var weapon in dataBase.weapons)
            {
                DisplayedItems.Add(new DisplayedItem()
                {
                    Name = weapon.Name,
                    Type = InventoryItemType.Weapon,
                    Id = weapon.Id
                });
            }

            foreach (var armor in dataBase.armors)
            {
                DisplayedItems.Add(new DisplayedItem()
                {
                    Name = armor.Name,
                    Type = InventoryItemType.Armor,
                    Id = armor.Id
                });
            }
            foreach (var tool in dataBase.tools)
            {
                DisplayedItems.Add(new DisplayedItem()
                {
                    Name = tool.Name,
                    Type = InventoryItemType.Tool,
                    Id = tool.Id
                });
            }
            foreach (var equipment in dataBase.equipments)
            {
                DisplayedItems.Add(new DisplayedItem()
                {
                    Name = equipment.Name,
                    Type = InventoryItemType.Equipment,
                    Id = equipment.Id
                });
            }
            foreach (var magic in dataBase.magicItems)
            {
                DisplayedItems.Add(new DisplayedItem()
                {
                    Name = magic.Name,
                    Type = InventoryItemType.Magic,
                    Id = magic.Id
                });
            }

            // From here on, allItems and DisplayedItems are the same collection object, so the
            // first display is the unfiltered catalogue that every later search filters.
            allItems = DisplayedItems;
            this.characterData = characterData;

        }

        /// <summary>
        /// Adds the current catalogue selection and does nothing when nothing is selected.
        /// </summary>
        private void AddItemToInventory()
        {
            if (SelectedItem != null)
            {
                var addedItem = new DisplayedItem() { Name = SelectedItem.Name, Type = SelectedItem.Type, Id = SelectedItem.Id };
                // A copy of the catalogue entry is added, so the same item added twice keeps two
                // counts. The stored record starts at Count 1.
                InventoryContent.Add(addedItem);
                var inventoryItem = new InventoryItem()
                {
                    Count = 1,
                    Id = addedItem.Id
                };
                characterData.InventoryItems.Add(inventoryItem);
                
                IsChanged?.Invoke();
                
                // Any property change copies Count into this entry's own record and raises
                // IsChanged.
                addedItem.PropertyChanged += (sender, e) =>
                {
                    inventoryItem.Count = addedItem.Count;
                    
                    IsChanged?.Invoke();

                };
            }
        }
        
        private void DeleteItemFromInventory()
        {
            if (SelectedInventoryItem != null)
            {
                // Entries and records are added and removed together, so an entry's place in the
                // inventory is its record's place, even for two entries of one item or name.
                var item = characterData.InventoryItems[InventoryContent.IndexOf(SelectedInventoryItem)];

                if (item != null)
                {
                    characterData.InventoryItems.Remove(item);
                }
                // The shown entry is removed by reference, after its record was found by position
                // above.
                InventoryContent.Remove(SelectedInventoryItem);
                IsChanged?.Invoke();
            }
        }

        /// <summary>
        /// Selects the first catalogue entry with this id, adds it, and then sets the new entry's
        /// Count. Setting Count fires the entry's handler, so with a count of 3 the record goes
        /// from 1 to 3 and IsChanged is raised twice in all. When no entry matches, SelectedItem
        /// becomes null, nothing is added and false is returned.
        /// </summary>
        public bool AddItemToInventory(string id, int count)
        {
            SelectedItem = allItems.Where(i => i.Id == id).FirstOrDefault();
            if (SelectedItem != null)
            {
                AddItemToInventory();
                InventoryContent.Last().Count = count;
                
            }
            return SelectedItem != null;
        }

        /// <summary>
        /// Adds an item of type Thing with no Id, and its record stores the name and weight
        /// instead. Count is set before the handler is attached, so only the explicit IsChanged
        /// follows. Later Count changes are copied to the record just as for catalogue items.
        /// </summary>
        public void AddSimpleItemToInventory(string Name, int count,double weight)
        {
            var simpleItem = new DisplayedItem();
            simpleItem.Name = Name;
            simpleItem.Count = count;
            simpleItem.Type = InventoryItemType.Thing;
            
            InventoryContent.Add(simpleItem);
            var inventoryItem = new InventoryItem()
            {
                Count = count,
                SimpleItem = Name,
                Weight = weight,
                
            };
            characterData.InventoryItems.Add(inventoryItem);
            
            IsChanged?.Invoke();
            
            simpleItem.PropertyChanged += (sender, e) =>
            {
                inventoryItem.Count = simpleItem.Count;
                
                IsChanged?.Invoke();

            };
        }
    }
}
