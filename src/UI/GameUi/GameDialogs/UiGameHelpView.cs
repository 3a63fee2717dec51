/*
 * Help browser with three screens: a category list, the items of one category, and a single help
 * page spawned from a resource reference named after the item. Categories and items are hard-coded
 * localization keys. Category buttons are spawned once per category. Item buttons are spawned
 * once, up to the size of the largest category, and reused for each category by relabeling them
 * and hiding the extras. _screenState tracks the current screen, and the back button steps from
 * page to items to categories; closing also asks CurrentScreen to switch to its previous screen
 * mode.
 */
using System.Collections.Generic;
using UI.UiBaseControllers;
using UI.UiHelpScripts;
using UnityEngine;

namespace UI.GameUi.GameDialogs
{
    public class UiGameHelpView : UiBaseDialogView
    {
        /// <summary>
        /// The close window button.
        /// </summary>
        public GameObject CloseWindowButton;

        /// <summary>
        /// The back button.
        /// </summary>
        public GameObject BackButton;

        /// <summary>
        /// The content placer.
        /// </summary>
        public GameObject ContentPlacer;

        /// <summary>
        /// The category buttons grid.
        /// </summary>
        public UIGrid CategoryButtonsGrid;

        /// <summary>
        /// The category items grid.
        /// </summary>
        public UIGrid CategoryItemsGrid;

        /// <summary>
        /// The button prefab.
        /// </summary>
        public GameObject ButtonPrefab;

        /// <summary>
        /// The list of categories names.
        /// </summary>
        private List<string> _categoryList;

        /// <summary>
        /// The list of items names for each category.
        /// </summary>
        private List<List<string>> _categoryItems;

        /// <summary>
        /// The list of items buttons.
        /// </summary>
        private List<ButtonController> _itemsButtons;

        /// <summary>
        /// The item of currently selected category.
        /// </summary>
        private int _selectedCategory;

        /// <summary>
        /// The state of this dialog.
        /// </summary>
        HelpScreenState _screenState;

        /// <summary>
        /// The spawned help screen.
        /// </summary>
        private GameObject _spawnedHelpScreen;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            UIEventListener.Get(CloseWindowButton).onClick += CloseWindow;
            UIEventListener.Get(BackButton).onClick += BackButtonClicked;

            _selectedCategory = 0;

            // Resources must exist before SpawnButtons, which labels and counts buttons from
            // _categoryList and _categoryItems.
            InitializeResources();
            SpawnButtons();

            // Starts on the category screen, which also hides the items grid and the back button.
            ShowCategories();
        }

        /// <summary>
        /// Initializes the resources.
        /// </summary>
        private void InitializeResources()
        {
            // Each key serves both as display text through Localization and as the ButtonId that
            // OnCategoryClicked looks up with IndexOf.
            _categoryList = new List<string>()
            {
                "help_cat-resource_mining",
                "help_cat-hunt",
                "help_cat-resource_conversion",
                "help_cat-building",
                "help_cat-interaction_with_objects",
                "help_cat-car",
                "help_cat-weapon"
            };

            // AddItem creates the inner lists as it needs them.
            _categoryItems = new List<List<string>>();

            // The second argument is the position in _categoryList. Items must be added in
            // ascending category order with no gaps, because AddItem appends at most one list per
            // call.
            AddItem("help_resource_mining-stone", 0);
            AddItem("help_resource_mining-wood", 0);
            AddItem("help_resource_mining-meat", 0);
            AddItem("help_resource_mining-cloth", 0);
            AddItem("help_resource_mining-ore", 0);
            AddItem("help_resource_mining-water", 0);

            AddItem("help_hunt-common", 1);
            AddItem("help_hunt-paw_button", 1);

            AddItem("help_resource_conversion-campfire", 2);
            AddItem("help_resource_conversion-furnace", 2);
            AddItem("help_resource_conversion-well", 2);

            AddItem("help_building-foundation", 3);
            AddItem("help_building-walls", 3);
            AddItem("help_building-floor", 3);
            AddItem("help_building-destroy_elements", 3);

            AddItem("help_interaction-common", 4);
            AddItem("help_interaction-interior", 4);

            AddItem("help_car-common", 5);
            AddItem("help_car-gasoline", 5);
            AddItem("help_car-parts", 5);

            AddItem("help_weapons-knife", 6);
            AddItem("help_weapons-ax", 6);
            AddItem("help_weapons-crowbar", 6);
            AddItem("help_weapons-bow", 6);
            AddItem("help_weapons-pistol", 6);
            AddItem("help_weapons-rifle", 6);
        }

        /// <summary>
        /// Adds the item.
        /// </summary>
        /// <param name="itemName">Item name.</param>
        /// <param name="listInd">List ind.</param>
        private void AddItem(string itemName, int listInd)
        {
            // A new list is appended only when listInd equals the current count. For example,
            // index 0 at count 0 creates list 0, but a listInd more than one past the last list
            // throws ArgumentOutOfRangeException on the next line.
            if (_categoryItems.Count < listInd + 1)
            {
                _categoryItems.Add(new List<string>());
            }

            // Items keep the order in which they were added, which is also their button order on
            // screen.
            _categoryItems[listInd].Add(itemName);
        }

        /// <summary>
        /// Spawns the buttons.
        /// </summary>
        private void SpawnButtons()
        {
            foreach (var categotyName in _categoryList)
            {
                GameObject go = NGUITools.AddChild(CategoryButtonsGrid.gameObject, ButtonPrefab);
                ButtonController button = go.GetComponent<ButtonController>();
                // ButtonId keeps the raw key so the click handler can map the button back to its
                // category index.
                button.ButtonId = categotyName;
                button.Label.text = Localization.Get(categotyName);
                UIEventListener.Get(go).onClick += OnCategoryClicked;
            }

            // Finds the largest category size. With the lists above, resource mining and weapons
            // have 6 items each, so 6 item buttons are made.
            int max = 0;

            _itemsButtons = new List<ButtonController>();

            foreach (var itemList in _categoryItems)
            {
                if (itemList.Count > max)
                {
                    max = itemList.Count;
                }
            }

            // Item buttons are made once and shared by every category; ShowCategoryItems relabels
            // them.
            for (int i = 0; i < max; i++)
            {
                GameObject go = NGUITools.AddChild(CategoryItemsGrid.gameObject, ButtonPrefab);
                ButtonController button = go.GetComponent<ButtonController>();
                // Left blank until ShowCategoryItems assigns an item key.
                button.ButtonId = string.Empty;
                _itemsButtons.Add(button);
                UIEventListener.Get(go).onClick += OnItemClicked;
            }
        }

        /// <summary>
        /// Raises the category clicked event.
        /// </summary>
        /// <param name="go">GameObject.</param>
        private void OnCategoryClicked(GameObject go)
        {
            string categoryName = go.GetComponent<ButtonController>().ButtonId;

            CategoryButtonsGrid.gameObject.SetActive(false);

            _screenState = HelpScreenState.Items;

            // IndexOf gives the position in _categoryList, which matches the _categoryItems index
            // because AddItem uses the same numbering.
            _selectedCategory = _categoryList.IndexOf(categoryName);

            ShowCategoryItems(_selectedCategory);

            BackButton.gameObject.SetActive(true);
        }

        /// <summary>
        /// Shows the categories.
        /// </summary>
        private void ShowCategories()
        {
            _screenState = HelpScreenState.Categories;

            CategoryItemsGrid.gameObject.SetActive(false);

            CategoryButtonsGrid.gameObject.SetActive(true);
            CategoryButtonsGrid.Reposition();

            BackButton.SetActive(false);
        }

        /// <summary>
        /// Shows the category items.
        /// </summary>
        /// <param name="catIndex">Cat index.</param>
        private void ShowCategoryItems(int catIndex)
        {
            CategoryItemsGrid.gameObject.SetActive(true);

            List<string> items = _categoryItems[catIndex];

            for (var i = 0; i < _itemsButtons.Count; i++)
            {
                // Buttons beyond the category's item count are hidden; for example, hunt has 2
                // items, so buttons 2 to 5 are deactivated.
                if (i < items.Count)
                {
                    _itemsButtons[i].gameObject.SetActive(true);
                    _itemsButtons[i].ButtonId = items[i];
                    // The key is also the resource reference that OnItemClicked spawns as the help
                    // page.
                    _itemsButtons[i].Label.text = Localization.Get(items[i]);
                }
                else
                {
                    _itemsButtons[i].gameObject.SetActive(false);
                }
            }

            // Repositions after changing which buttons are active.
            CategoryItemsGrid.Reposition();
        }

        /// <summary>
        /// Raises the item clicked event.
        /// </summary>
        /// <param name="go">GameObject.</param>
        private void OnItemClicked(GameObject go)
        {
            string itemName = go.GetComponent<ButtonController>().ButtonId;
            // The item key is also the name of the resource spawned under ContentPlacer; the
            // spawned object is kept so Back can destroy it.
            _spawnedHelpScreen = Controllers.AssetResourcesManager.AddChildFromReference(ContentPlacer, itemName);

            CategoryItemsGrid.gameObject.SetActive(false);

            _screenState = HelpScreenState.SelectedItem;
        }

        /// <summary>
        /// Raises the back button clicked event.
        /// </summary>
        /// <param name="go">GameObject.</param>
        private void BackButtonClicked(GameObject go)
        {
            // Back from a page destroys the page and shows the same category's items again, using
            // the _selectedCategory saved at the category click.
            if (_screenState == HelpScreenState.SelectedItem)
            {
                if (_spawnedHelpScreen != null)
                {
                    GameObject.Destroy(_spawnedHelpScreen);
                }

                _screenState = HelpScreenState.Items;
                ShowCategoryItems(_selectedCategory);
            }
            else if (_screenState == HelpScreenState.Items)
            {
                // Back from the item list returns to categories; on the category screen the button
                // is hidden, so no branch handles that state.
                BackButton.gameObject.SetActive(false);
                ShowCategories();
            }
        }

        /// <summary>
        /// Clased the window.
        /// </summary>
        /// <param name="go">Game object.</param>
        private void CloseWindow(GameObject go)
        {
            // The previous screen mode is restored before the dialog closes.
            CurrentScreen.SwitchToPreviousScreenMode();
            Close();
        }
    }
}
