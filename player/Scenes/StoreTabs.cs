// The store's pages, one additive scene per tab (Store.TabScenes): each is its section, whose
// object is the content the store puts into its scroll area, holding the scene's sample slot; the
// other slots are copies of the slot prefab.
using System;
using SytaVel;
using UnityEngine;

namespace Player.Scenes
{
    public static class StoreTabs
    {
        public static void Register()
        {
            // Builders are paired with Store.TabScenes by index, so this order must match that
            // array: Coins goes to "StoreCoins" and Indians to "StoreIndians".
            Action[] builders = { Coins, Upgrades, Outfits, Guns, Rides, Indians };
            for (int i = 0; i < builders.Length; i++)
                Host.RegisterScene(Store.TabScenes[i], builders[i]);
        }

        /// <summary>
        /// Each section is a root object at y -5000 whose content transform is itself.
        /// needsCharacters is true for Upgrades, Outfits and Guns, and false for Coins, Rides and
        /// Indians.
        /// </summary>
        static T Section<T>(string name, bool needsCharacters) where T : StoreInnerScene
        {
            T section = Build.Object<T>(name, null, 0, -5000);
            section.contentTransform = section.transform;
            section.needsCharacters = needsCharacters;
            return section;
        }

        /// <summary>
        /// The slot builder runs only for its effect on the new prefab, and the prefab GameObject
        /// is what comes back. Each page feeds the same builder both here and to its sample slot,
        /// so copies of the prefab and the sample share one layout.
        /// </summary>
        static GameObject SlotPrefab<T>(string name, Func<GameObject, T> slot)
        {
            GameObject prefab = Host.Prefab(name);
            slot(prefab);
            return prefab;
        }

        static void Coins()
        {
            CoinsSection section = Section<CoinsSection>("Coins Section", false);
            section.slotPrefab = SlotPrefab("Coin Slot", CoinSlot);
            section.sampleSlot = CoinSlot(Build.Object("Coin Slot", section.transform));
            // Coin pack pictures are numbered from 0: "Coin Pack Picture 0" with sprite "coin pack
            // 0", up to 4.
            section.coinSprites = new Transform[5];
            for (int i = 0; i < section.coinSprites.Length; i++)
                section.coinSprites[i] = Build.Sprite(Build.Object("Coin Pack Picture " + i, section.transform), "coin pack " + i).transform;
        }

        static CoinSlot CoinSlot(GameObject go)
        {
            CoinSlot slot = Store.Slot<CoinSlot>(go);
            // The picture place (y 15) and the coin count (y -15) fit between the slot's title at
            // y 42 and its price tag at y -42.
            slot.coinSpritePlaceTransform = Build.Object("Picture Place", go.transform, 0, 15).transform;
            slot.coinsText = Build.TextMesh("Coins Count", go.transform, 0, -15);
            return slot;
        }

        static void Upgrades()
        {
            UpgradesSection section = Section<UpgradesSection>("Upgrades Section", true);
            Transform content = section.transform;
            // The page does not scroll, so the store holds it at x -100; this centres it.
            section.healthBar = Store.Bar("Health", content, 100, 60, Strings.health);
            section.reloadSpeedBar = Store.Bar("Reload Speed", content, 100, 35, Strings.reload_speed);
            section.shootingSpeedBar = Store.Bar("Shooting Speed", content, 100, 10, Strings.Shooting_speed);
            section.turboPowerBar = Store.Bar("Turbo Power", content, 100, -15, Strings.Turbo_Power);
            section.upgradeButton = Build.ColorButton("Upgrade", content, 100, -55, 80, 30);
            // The button is touched through the store's second camera, like the slots. The Sold
            // Out label sits at the same point, (100, -55).
            section.upgradeButton.useSecondTouchAgent = true;
            Store.Label("Upgrade Title", section.upgradeButton.transform, 0, 7, Strings.upgrade);
            section.priceTag = Store.PriceTag(section.upgradeButton.transform, 0, -7);
            section.soldOutSign = Store.Label("Sold Out", content, 100, -55, Strings.SOLD_OUT).gameObject;
        }

        static void Outfits()
        {
            OutfitsSection section = Section<OutfitsSection>("Outfits Section", true);
            section.slotPrefab = SlotPrefab("Outfit Slot", Store.Slot<OutfitSlot>);
            section.sampleSlot = Store.Slot<OutfitSlot>(Build.Object("Outfit Slot", section.transform));
            section.heroModels = new OutfitModel[4];
            // This is a flat array of 4 heroes times 5 outfits, indexed h * 5 + i. For example,
            // hero 3 outfit 2 gives h 2 and i 1, which is index 11, named "hero 3 outfit 2".
            section.outfitMaterials = new Material[4 * 5];
            for (int h = 0; h < section.heroModels.Length; h++)
            {
                section.heroModels[h] = Model("Hero " + (h + 1) + " Model", section.transform);
                for (int i = 0; i < 5; i++)
                    section.outfitMaterials[h * 5 + i] = new Material(Shader.Find("Sprites/Default")) { name = "hero " + (h + 1) + " outfit " + (i + 1) };
            }
        }

        /// <summary>A hero's preview model above the row, with its idle animation.</summary>
        static OutfitModel Model(string name, Transform parent)
        {
            // All four hero models are built at the same point, (100, 80).
            GameObject go = Build.Object(name, parent, 100, 80);
            OutfitModel model = go.AddComponent<OutfitModel>();
            model.myGameObject = go;
            model.myTransform = go.transform;
            model.animations = go.AddComponent<Animation>();
            // The idle clip, of length 2, becomes the Animation's default clip and loops.
            model.animations.clip = Build.Anim("idle", 2);
            model.animations.clip.wrapMode = WrapMode.Loop;
            model.myRenderers = new Renderer[] { Build.Sprite(Build.Object("Body", go.transform), "body"), Build.Sprite(Build.Object("Hat", go.transform, 0, 10), "hat") };
            return model;
        }

        static void Guns()
        {
            GunsSection section = Section<GunsSection>("Guns Section", true);
            section.slotPrefab = SlotPrefab("Gun Slot", GunSlot);
            section.sampleSlot = GunSlot(Build.Object("Gun Slot", section.transform));
            section.normalColor = Color.white;
            // This selected colour is the same one the store's hero column uses.
            section.selectedColor = new Color(1f, 0.85f, 0.4f, 1f);
            section.hero1GunSprites = GunSprites(1);
            section.hero2GunSprites = GunSprites(2);
            section.hero3GunSprites = GunSprites(3);
            section.hero4GunSprites = GunSprites(4);
        }

        static Sprite[] GunSprites(int hero)
        {
            Sprite[] sprites = new Sprite[5];
            for (int i = 0; i < sprites.Length; i++)
                sprites[i] = Build.Blank("hero " + hero + " gun " + (i + 1));
            return sprites;
        }

        static GunSlot GunSlot(GameObject go)
        {
            GunSlot slot = Store.Slot<GunSlot>(go);
            slot.gunSprite = Build.Sprite(Build.Object("Gun Picture", go.transform, 0, 28), "gun");
            // The four stat bars sit at x 10, 12 apart from y 12 down to -24, under the gun
            // picture at y 28.
            slot.firePowerBar = Store.Bar("Fire Power", go.transform, 10, 12, Strings.Fire_Power);
            slot.fireRangeBar = Store.Bar("Fire Range", go.transform, 10, 0, Strings.Fire_Range);
            slot.magazineBar = Store.Bar("Mag Capacity", go.transform, 10, -12, Strings.Mag_Capacity);
            slot.turboPowerBar = Store.Bar("Turbo Power", go.transform, 10, -24, Strings.Turbo_Power);
            return slot;
        }

        static void Rides()
        {
            RidesSection section = Section<RidesSection>("Rides Section", false);
            // Rides and Indians use the plain OutfitSlot, with no parts beyond the shared slot.
            section.slotPrefab = SlotPrefab("Ride Slot", Store.Slot<OutfitSlot>);
            section.sampleSlot = Store.Slot<OutfitSlot>(Build.Object("Ride Slot", section.transform));
        }

        static void Indians()
        {
            IndiansSection section = Section<IndiansSection>("Indians Section", false);
            section.slotPrefab = SlotPrefab("Indian Slot", Store.Slot<OutfitSlot>);
            section.sampleSlot = Store.Slot<OutfitSlot>(Build.Object("Indian Slot", section.transform));
            GameObject video = Build.Object("Agency Video", section.transform, 165, 80);
            Build.Sprite(video, "agency video");
            section.video = video.AddComponent<Animation>();
            // One clip of length 3 is added for each IndiansVideoType member and named after that
            // member. Because nothing plays by itself, a video starts only when asked for by that
            // name.
            section.video.playAutomatically = false;
            foreach (string type in Enum.GetNames(typeof(IndiansVideoType)))
                section.video.AddClip(Build.Anim(type, 3), type);
        }
    }
}
