/*
 * Drive the book UI through its public handlers and judge the outcome by active flags,
 * canvas-group values, slot texts and item counts. BuildBook assembles the showcase and the book,
 * each on a root kept inactive until its fields are filled, and registers the slot prefab the bag
 * is given; each fact that uses the book builds it fresh and opens it first. The bag and item
 * facts call Boot and work on Hub's item manager, reading slots back from the bag's grid.
 */
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class BookTests : World
{
    private MyCharacterShowcaseManager m_Showcase;
    private GameItemBagControlUI m_Bag;

    // The Menu's book as the editor would hold it, the showcase beside it.
    private BookUI BuildBook()
    {
        GameObject sc = new GameObject("Showcase");
        // Kept inactive while the references below are assigned and switched on only after them,
        // so its components are enabled with every field in place.
        sc.SetActive(false);
        m_Showcase = sc.AddComponent<MyCharacterShowcaseManager>();
        // The first fact checks that OpenBookPage turns the character and camera on and
        // CloseBookPage turns them off.
        m_Showcase.m_Character = Player.Child(sc, "Character", false);
        m_Showcase.m_Camera = Player.Child(sc, "Camera", false);
        m_Showcase.m_Animation = m_Showcase.m_Character.AddComponent<Animation>();
        m_Showcase.m_AnimNames = new[] { "Wave", "Jump" };
        sc.SetActive(true);

        GameObject root = new GameObject("Book");
        root.SetActive(false);
        BookUI book = root.AddComponent<BookUI>();
        book.m_thisUI = root.AddComponent<CanvasGroup>();
        // The book starts hidden; OpenBookPage must raise alpha to 1 and enable interaction, and
        // CloseBookPage must undo all three.
        book.m_thisUI.alpha = 0f;
        book.m_MenuStageInfoUI = Player.Child(root, "MenuStageInfo").AddComponent<MenuStageInfoUI>();
        book.m_ArmsControlUI = Player.Child(root, "Arms", false).AddComponent<ArmsControlUI>();
        book.m_TaskControlUI = Player.Child(root, "Task", false).AddComponent<TaskControlUI>();
        CharacterShowcaseUI ui = Player.Child(root, "CharacterShowcase", false).AddComponent<CharacterShowcaseUI>();
        ui.m_CharacterImage = Player.NewImage(ui.gameObject, "Image").gameObject;
        ui.m_Speed = 2f;
        book.m_CharacterShowcaseUI = ui;

        // The slot template: made outside the book, registered with the host by name and handed to
        // the bag as m_gameItemUI.
        GameObject slot = new GameObject("GameItemUI");
        slot.AddComponent<RectTransform>();
        GameItemUI item = slot.AddComponent<GameItemUI>();
        item.m_icon = Player.NewImage(slot, "Icon");
        item.m_textNumber = Player.NewText(slot, "Number");
        item.m_isClick = true;
        Host.RegisterPrefab("GameItemUI", slot);
        m_Bag = Player.Child(root, "Bag", false).AddComponent<GameItemBagControlUI>();
        GameObject bag = m_Bag.gameObject;
        m_Bag.m_gameItemUI = slot;
        m_Bag.m_slotsGrid = Player.Child(bag, "Grid").AddComponent<RectTransform>();
        // The selection marker; the third fact expects it under the clicked slot at anchored (0,
        // 0), then back under the bag and hidden after sorting.
        m_Bag.m_select = Player.NewImage(bag, "Select").rectTransform;
        m_Bag.m_useButton = Player.NewButton(bag, "BtnUse", m_Bag.OnUseGameItem);
        m_Bag.m_useImage = m_Bag.m_useButton.gameObject.AddComponent<Image>();
        m_Bag.m_hotKeyButton = Player.NewButton(bag, "BtnHotKey", m_Bag.OnSetHotKey);
        m_Bag.m_hotKeyImage = m_Bag.m_hotKeyButton.gameObject.AddComponent<Image>();
        m_Bag.m_sortButton = Player.NewButton(bag, "BtnSort", m_Bag.OnSortGameItem);
        book.m_GameItemBagControlUI = m_Bag;
        root.SetActive(true);
        return book;
    }

    /// <summary>
    /// Returned in the grid's child order, which the facts compare entry by entry against the
    /// expected texts and icons.
    /// </summary>
    private List<GameItemUI> Slots()
    {
        return m_Bag.m_slotsGrid.GetComponentsInChildren<GameItemUI>().ToList();
    }

    private static void Click(Component c)
    {
        // Calls the click handler directly, with no raycast, so the CanvasGroup's blocksRaycasts
        // does not stop it.
        c.GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData(EventSystem.current));
    }

    /// <summary>
    /// Reads the object's own flag, so a page counts as on even while a parent is inactive.
    /// </summary>
    private static bool On(Component c) { return c.gameObject.activeSelf; }

    private static PointerEventData Pointer(float x, float y)
    {
        return new PointerEventData(EventSystem.current) { delta = new Vector2(x, y), position = new Vector2(x, y) };
    }

    [Fact]
    public void BookOpensClosesAndSwitchesPages()
    {
        BookUI book = BuildBook();
        CanvasGroup ui = book.m_thisUI;
        book.OpenBookPage();
        Assert.True(ui.alpha == 1f && ui.interactable && ui.blocksRaycasts);
        Assert.True(On(book.m_CharacterShowcaseUI) && m_Showcase.m_Character.activeSelf && m_Showcase.m_Camera.activeSelf);

        book.OnClickSwitchButton();
        Assert.True(!On(book.m_MenuStageInfoUI) && On(book.m_ArmsControlUI));
        book.OnClickSwitchButton();
        Assert.True(On(book.m_MenuStageInfoUI) && !On(book.m_ArmsControlUI));

        book.OnClickBagsButton(true);
        book.OnClickTaskButton(true);
        Assert.True(On(m_Bag) && On(book.m_TaskControlUI));
        book.OnClickBagsButton(false);
        book.OnClickTaskButton(false);
        Assert.False(On(m_Bag) || On(book.m_TaskControlUI));

        book.CloseBookPage();
        Assert.True(ui.alpha == 0f && !ui.interactable && !ui.blocksRaycasts);
        Assert.False(On(book.m_CharacterShowcaseUI) || m_Showcase.m_Character.activeSelf || m_Showcase.m_Camera.activeSelf);

        // With the book closed and stage info hidden by hand, a switch must leave both pages off.
        book.m_MenuStageInfoUI.gameObject.SetActive(false);
        book.OnClickSwitchButton();
        Assert.False(On(book.m_MenuStageInfoUI) || On(book.m_ArmsControlUI));
    }

    [Fact]
    public void ShowcaseTurnsOnHorizontalDragAndAnimatesOnTap()
    {
        BookUI book = BuildBook();
        book.OpenBookPage();
        Host.Tick();
        GameObject image = book.m_CharacterShowcaseUI.m_CharacterImage;
        Transform character = m_Showcase.m_Character.transform;

        image.GetComponent<IDragHandler>().OnDrag(Pointer(3f, 1f));
        // Traced: the first drag gives y = 10 * 2 / 60 ≈ 0.333°, the mostly vertical (1, 3) leaves
        // it there, and (-6, 0) brings it to -26 * 2 / 60 ≈ -0.867°, which Deg reports as 360
        // minus that.
        Assert.Equal(10f * 2f / 60f, character.localRotation.eulerAngles.y, 3);
        image.GetComponent<IDragHandler>().OnDrag(Pointer(1f, 3f));
        Assert.Equal(10f * 2f / 60f, character.localRotation.eulerAngles.y, 3);
        image.GetComponent<IDragHandler>().OnDrag(Pointer(-6f, 0f));
        Assert.Equal(360f - 26f * 2f / 60f, character.localRotation.eulerAngles.y, 2);

        // A release 10 right of the press plays nothing, while one 6 right and 7 up plays a name
        // from m_AnimNames.
        image.GetComponent<IPointerDownHandler>().OnPointerDown(Pointer(100f, 100f));
        image.GetComponent<IPointerUpHandler>().OnPointerUp(Pointer(110f, 100f));
        Assert.Null(m_Showcase.m_Animation.lastPlayed);
        image.GetComponent<IPointerDownHandler>().OnPointerDown(Pointer(100f, 100f));
        image.GetComponent<IPointerUpHandler>().OnPointerUp(Pointer(106f, 107f));
        Assert.Contains(m_Showcase.m_Animation.lastPlayed, m_Showcase.m_AnimNames);
    }

    [Fact]
    public void BagShowsStacksSelectsUsesAndSorts()
    {
        Boot();
        MyGameItemManager items = Hub.m_MyGameItemManager;
        // Traced: 1002×3, then 1001×20 and ×5 give 25 of 1001, shown after 1002 as stacks of 10,
        // 10 and 5.
        items.AddGameItem(1002, 3);
        items.AddGameItem(1001, 20);
        items.AddGameItem(1001, 5);
        BookUI book = BuildBook();
        book.OpenBookPage();
        book.OnClickBagsButton(true);
        List<GameItemUI> slots = Slots();
        Assert.Equal(new[] { "3", "10", "10", "5" }, slots.Select(s => s.m_textNumber.text));
        Assert.Equal(new[] { "item_1002", "item_1001", "item_1001", "item_1001" }, slots.Select(s => s.m_icon.sprite.name));
        Assert.False(On(m_Bag.m_select));

        // Selecting slot 3 after slot 1 clears slot 1's selection.
        Click(slots[1]);
        Click(slots[3]);
        Assert.False(slots[1].m_isSelect);
        Assert.True(slots[3].m_isSelect && m_Bag.m_select.gameObject.activeInHierarchy);
        Assert.Same(slots[3].transform, m_Bag.m_select.parent);
        Assert.Equal(Vector2.zero, m_Bag.m_select.anchoredPosition);
        m_Bag.OnUseGameItem();
        Assert.Equal(24, items.MyGameItemBag[1001].itemNumber);

        // Sorting reorders the bag's keys to 1001, 1002 and rebuilds the slots as 10, 10, 4, 3
        // after the use took 25 to 24.
        Click(m_Bag.m_sortButton);
        Host.Tick();
        Assert.Equal(new[] { 1001, 1002 }, items.MyGameItemBag.Keys);
        Assert.Equal(new[] { "10", "10", "4", "3" }, Slots().Select(s => s.m_textNumber.text));
        Assert.False(On(m_Bag.m_select));
        Assert.Same(m_Bag.transform, m_Bag.m_select.parent);

        // Using 5 of 1002 while only 3 are held still removes it; after reopening the bag and a
        // tick, no slot remains.
        items.UseGameItem(1001, 24);
        items.UseGameItem(1002, 5);
        book.OnClickBagsButton(false);
        book.OnClickBagsButton(true);
        Host.Tick();
        Assert.Empty(items.MyGameItemBag);
        Assert.Empty(Slots());
    }

    [Fact]
    public void BagUseButtonUsesTheSelectedItem()
    {
        Boot();
        Hub.m_MyGameItemManager.AddGameItem(1001, 4);
        BookUI book = BuildBook();
        book.OpenBookPage();
        book.OnClickBagsButton(true);
        // After the use button and a tick, the single slot shows 3 of 4; selecting it again must
        // leave the button interactable with a white image.
        Click(Slots()[0]);
        Click(m_Bag.m_useButton);
        Host.Tick();
        Assert.Equal("3", Assert.Single(Slots()).m_textNumber.text);
        Click(Slots()[0]);
        Assert.True(m_Bag.m_useButton.interactable && m_Bag.m_useImage.color == Color.white);
    }

    [Fact]
    public void ItemRulesApplyOnlyWhenAsked()
    {
        Boot();
        MyGameItemManager items = Hub.m_MyGameItemManager;
        // 1003 and 1004 are the trash and use-when-get items of DataTests; with the default third
        // argument neither reaches the bag, nor does a count of 0.
        items.AddGameItem(1003, 2);
        items.AddGameItem(1004, 2);
        items.AddGameItem(1001, 0);
        Assert.Empty(items.MyGameItemBag);
        // Passing false keeps them: 2 of 1003 and 1 of 1004.
        items.AddGameItem(1003, 2, false);
        items.AddGameItem(1004, 1, false);
        Assert.Equal(2, items.MyGameItemBag[1003].itemNumber);
        Assert.Equal(1, items.MyGameItemBag[1004].itemNumber);
        items.UseGameItem(1003, 1);
        // An ID the bag lacks changes nothing, while 1003 drops from 2 to 1.
        items.UseGameItem(9999, 1);
        Assert.Equal(1, items.MyGameItemBag[1003].itemNumber);
    }
}
