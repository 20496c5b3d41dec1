/*
 * Store tests that open the store from the title menu at a chosen section, tap its tabs, slots and
 * message boxes, then check coins, item states and saved choices, some across a restart on the
 * same data folder. OpenStore and Page wait on the scene and the current inner page, while Slot
 * and TabZ read a named slot's component and a tab button's depth. Money purchases are answered by
 * Phone.BuyActivity, which a test primes before tapping.
 */
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StoreTests
    {
        /// <summary>
        /// The Store scene can be current while its loading object still shows and before any inner
        /// page exists, so all three are waited for.
        /// </summary>
        static void OpenStore(StoreSections section)
        {
            SceneManager.Instance.LoadStore(section);
            Play.Until(() => Play.IsCurrent(SceneType.Store) && !StoreController.Instance.loadingGameObject.activeSelf
                && StoreController.Instance.CurrentInnerScene != null);
        }

        /// <summary>
        /// A tab switch replaces the inner page over several frames, so the wait is on the page
        /// type being active; once it ends the cast holds.
        /// </summary>
        static T Page<T>() where T : StoreInnerScene
        {
            Play.Until(() => StoreController.Instance.CurrentInnerScene is T && StoreController.Instance.CurrentInnerScene.gameObject.activeInHierarchy);
            return (T)StoreController.Instance.CurrentInnerScene;
        }

        static T Slot<T>(string name) where T : OutfitSlot
        {
            return Commands.FindActive(name).GetComponent<T>();
        }

        /// <summary>
        /// The chosen tab is drawn forward along z and the others back, so the tests expect -4 for
        /// the chosen tab and 3 for the one just left.
        /// </summary>
        static float TabZ(StoreSections tab)
        {
            return StoreController.Instance.tabsButtons[(int)tab].transform.localPosition.z;
        }

        [Fact]
        public void EachTabLoadsItsPageTheIndiansTabWaitsForItsLevelAndCloseGoesBack()
        {
            Play.ToTitleMenu();
            OpenStore(StoreSections.Coins);
            Assert.IsType<CoinsSection>(StoreController.Instance.CurrentInnerScene);
            Assert.Null(Commands.FindActive("Indians Tab"));

            // Entry i matches StoreSections i and Store.TabNames i; the loop starts at 1 because
            // Coins is already open.
            System.Type[] pages = { typeof(CoinsSection), typeof(UpgradesSection), typeof(OutfitsSection), typeof(GunsSection), typeof(RidesSection) };
            for (int i = 1; i < pages.Length; i++)
            {
                Commands.Tap(Player.Scenes.Store.TabNames[i]);
                Play.Until(() => pages[i].IsInstanceOfType(StoreController.Instance.CurrentInnerScene));
                Assert.Equal(-4f, TabZ((StoreSections)i));
                Assert.Equal(3f, TabZ((StoreSections)(i - 1)));
            }
            // Switching tabs keeps a single inner page alive rather than one per tab visited.
            Assert.Single(Host.Objects, go => go.GetComponent<StoreInnerScene>() != null);

            Commands.Tap("Close");
            Play.Until(() => Play.IsCurrent(SceneType.TitleMenu));

            // The Indians tab was absent before; once LevelFinishedSuccessfully(0, 12) has run,
            // the store shows it and can open on it.
            Informations.Instance.LevelFinishedSuccessfully(0, 12);
            OpenStore(StoreSections.Indians);
            Assert.NotNull(Commands.FindActive("Indians Tab"));
            Assert.IsType<IndiansSection>(StoreController.Instance.CurrentInnerScene);

            // The coins board's plus button opens the coins page of this store only.
            Commands.Tap("Coins Plus");
            Page<CoinsSection>();
            Host.Run(0.5f);
            // Still one page half a second later: the plus button switched pages in this store
            // rather than loading a second one.
            Assert.Single(Host.Objects, go => go.GetComponent<StoreInnerScene>() != null);
        }

        [Fact]
        public void GunsAreBoughtWithCoinsSelectedForFreeAndKeptPerHero()
        {
            string data = Play.ToTitleMenu();
            Informations.Instance.Coins = 800;
            Informations.Instance.UnlockHero(1);
            OpenStore(StoreSections.Guns);
            Page<GunsSection>();

            // Tapping a gun not yet owned buys and selects it: 800 minus its price leaves the 300
            // checked.
            Commands.Tap("Gun Slot 1");
            Assert.Equal(300, Informations.Instance.Coins);
            Assert.Equal(SelectableItemState.Selected, Slot<GunSlot>("Gun Slot 1").State);
            Commands.Tap("Gun Slot 0");
            Assert.Equal(300, Informations.Instance.Coins);
            Assert.Equal(SelectableItemState.Unlocked, Slot<GunSlot>("Gun Slot 1").State);

            // Guns are kept per hero: for the second hero gun 1 is Locked and slot 0 shows that
            // hero's own gun title.
            Commands.Tap("Hero 2");
            Assert.Equal(SelectableItemState.Locked, Slot<GunSlot>("Gun Slot 1").State);
            Assert.Equal(SytaVel.Localization.GetText(SytaVel.Strings.Hero_2_Gun_1), Slot<GunSlot>("Gun Slot 0").titleText.GetComponent<TextMesh>().text);

            // The restart clears every static, so these states can only come from what the game
            // saved in the data folder.
            Play.ToTitleMenu(data);
            Assert.Equal(0, Informations.Instance.GetSelectedGunLevel(0));
            Assert.Equal(SelectableItemState.Unlocked, Informations.Instance.GetGunState(0, 1));
            Assert.Equal(SelectableItemState.Locked, Informations.Instance.GetGunState(1, 1));
        }

        [Fact]
        public void WithTooFewCoinsTheStoreOffersCoinsOrGoesBackToThePage()
        {
            Play.ToTitleMenu();
            OpenStore(StoreSections.Guns);
            GunsSection guns = Page<GunsSection>();

            // With no coins the tap hides the guns page behind a message box instead of buying; No
            // restores the page and selects nothing.
            Commands.Tap("Gun Slot 1");
            Assert.False(guns.gameObject.activeSelf);
            Commands.Tap("No");
            Assert.True(guns.gameObject.activeSelf);
            Assert.Null(Commands.FindActive("Message Box"));
            Assert.Equal(0, Informations.Instance.GetSelectedGunLevel(0));

            Commands.Tap("Gun Slot 1");
            Commands.Tap("Yes");
            Page<CoinsSection>();
            Assert.Equal(-4f, TabZ(StoreSections.Coins));
            Assert.Equal(3f, TabZ(StoreSections.Guns));
        }

        [Fact]
        public void ACoinPackIsBoughtThroughTheBillingAndOnlyAPaidAnswerAddsCoins()
        {
            Play.ToTitleMenu();
            OpenStore(StoreSections.Coins);
            Page<CoinsSection>();

            // Nothing is primed, so the purchase is not paid: the SKU is recorded, coins stay at
            // 0, and the lock screen and touch input are released.
            Commands.Tap("Coin Slot 0");
            Host.Run(0.2f);
            Assert.Equal("coins0", Phone.BuyActivity.LastSku);
            Assert.Equal(0, Informations.Instance.Coins);
            Assert.False(Common.Instance.lockScreen.activeSelf);
            Assert.True(StoreController.Instance.touchAgent.enabled);

            Phone.BuyActivity.AnswerNextPurchasePaid("coins2,token");
            Commands.Tap("Coin Slot 2");
            Host.Run(0.2f);
            Assert.Equal(PricesSettings.Instance.IAPCoins[2], Informations.Instance.Coins);
        }

        [Fact]
        public void OutfitsUpgradesRidesAndIndiansAreBoughtSelectedAndShownAfterARestart()
        {
            string data = Play.ToTitleMenu();
            // After the outfit and the upgrade 200 coins remain; the ride and the Indian are paid
            // through billing and leave that unchanged.
            Informations.Instance.Coins = 2000;
            Informations.Instance.LevelFinishedSuccessfully(0, 12);
            OpenStore(StoreSections.Outfits);
            Page<OutfitsSection>();
            Commands.Tap("Outfit Slot 1");
            Assert.Equal(1, Informations.Instance.GetSelectedOutfitIndex(0));

            Commands.Tap("Upgrades Tab");
            Page<UpgradesSection>();
            Commands.Tap("Upgrade");
            Assert.Equal(1, Informations.Instance.GetHeroLevel(0));
            Assert.Equal(200, Informations.Instance.Coins);

            Commands.Tap("Rides Tab");
            Page<RidesSection>();
            // Dragging the list 1200 to the left brings ride slot 4 into view before it is tapped.
            Commands.Drag("Ride Slot 1", -1200, 0);
            Phone.BuyActivity.AnswerNextPurchasePaid("ride4,token");
            Commands.Tap("Ride Slot 4");
            Host.Run(0.2f);
            Assert.Equal(4, Informations.Instance.GetSelectedHorseLevel());

            Commands.Tap("Indians Tab");
            IndiansSection indians = Page<IndiansSection>();
            Phone.BuyActivity.AnswerNextPurchasePaid("indian0,token");
            Commands.Tap("Indian Slot 0");
            Host.Run(0.2f);
            Assert.Equal(0, Informations.Instance.GetSelectedIndianIndex());
            Assert.True(indians.video.IsPlaying("FirstTime"));
            Assert.Equal(200, Informations.Instance.Coins);

            // After the restart each page shows the saved choice, and the upgrade price is the one
            // for level 2 because level 1 was bought.
            Play.ToTitleMenu(data);
            OpenStore(StoreSections.Outfits);
            Page<OutfitsSection>();
            Assert.Equal(SelectableItemState.Selected, Slot<OutfitSlot>("Outfit Slot 1").State);
            Commands.Tap("Upgrades Tab");
            Assert.Equal(PricesSettings.Instance.GetLevelPrice(0, 2), Page<UpgradesSection>().priceTag.Price);
            Commands.Tap("Rides Tab");
            Page<RidesSection>();
            // Ride and Indian slots are read through OutfitSlot, the base type Slot requires.
            Assert.Equal(SelectableItemState.Selected, Slot<OutfitSlot>("Ride Slot 4").State);
            Commands.Tap("Indians Tab");
            Page<IndiansSection>();
            Assert.Equal(SelectableItemState.Selected, Slot<OutfitSlot>("Indian Slot 0").State);
        }

        [Fact]
        public void CoinPackPricesFollowTheLanguage()
        {
            Play.ToTitleMenu();
            OpenStore(StoreSections.Coins);
            Page<CoinsSection>();
            PriceTag price = Slot<CoinSlot>("Coin Slot 0").priceTag;
            Assert.Equal(PricesSettings.Instance.IAPPriceStringsFA[0], price.priceText.text);

            // ToggleLang redraws the same price tag from the English strings without reopening the
            // page.
            GameController.Instance.ToggleLang();
            Assert.Equal(PricesSettings.Instance.IAPPriceStringsEN[0], price.priceText.text);
        }
    }
}
