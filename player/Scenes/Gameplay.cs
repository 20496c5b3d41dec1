// The Gameplay scene: the cart with its heroes and horse seen through the gameplay camera, the
// enemies' pools, the controllers and settings, and the HUD, signs and menus seen through the HUD
// camera. GameplayController loads the additive "World n" scene of the current world, which holds
// the scenery (BackgroundManager). The scene also holds the offers and in-game
// coin menus (UIManager), the turbo effect (GameplayController), the bosses (EnemyController) and
// the tutorials' dialogue box and hand (the tutorial components under "Gameplays").
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Player.Scenes
{
    /// <summary>
    /// Builds the Gameplay scene and the three world scenes out of placeholder objects; positions
    /// are laid out around the gameplay camera's spot (X, Y), and the HUD hangs under the HUD
    /// camera.
    /// </summary>
    public static class Gameplay
    {
        // The gameplay camera's spot; the HUD camera is below it.
        const float X = 20000, Y = 0, UiY = -1000;

        public static void Register()
        {
            Host.RegisterScene("Gameplay", BuildScene);
            for (int i = 1; i <= 3; i++)
            {
                // The copy gives each lambda its own world number; a for loop's i is one variable
                // for the whole loop, so lambdas capturing it would all read 4 once the loop ends.
                int world = i;
                Host.RegisterScene("World " + world, () => BuildWorld(world));
            }
        }

        static void BuildScene()
        {
            GameObject root = Build.Object("Gameplay");
            Transform r = root.transform;
            Scene scene = root.AddComponent<Scene>();
            // The gameplay camera's agent comes first, so a hero hears a drop before the HUD ends the drag.
            TouchAgent game = Build.Camera("Gameplay Camera", r, X, Y, 120);
            // Orthographic size is half the view height, so the gameplay camera sees Y-120 to
            // Y+120 and the HUD camera Y-1100 to Y-900. The two views never overlap, so
            // Commands.ScreenPoint finds any object through at most one of these cameras.
            TouchAgent ui = Build.Camera("HUD Camera", r, X, Y + UiY, 100);
            scene.cam = game.cam;
            // The HUD agent is the scene's first touch agent and the gameplay agent its second.
            scene.touchAgent = ui;
            scene.secondTouchAgent = game;

            root.AddComponent<Timer>();
            root.AddComponent<TimeManager>().slowmotionScale = 0.3f;
            GameplaySettings settings = root.AddComponent<GameplaySettings>();
            settings.ZoomAmount = 1;
            settings.ForwardZoomAmount = 1.1f;
            settings.zoomDuration = 0.5f;
            // The chained assignment gives TNT, turbo and health box three each.
            settings.defaultTNT = settings.defaultTurbo = settings.defaultHealthBox = 3;
            EnemySettings enemySettings = root.AddComponent<EnemySettings>();
            enemySettings.lines = new[] { new Vector3(0, Y - 68, 50), new Vector3(0, Y - 82, 30) };
            enemySettings.onAirLines = new[] { new Vector3(0, Y + 40, 60) };
            enemySettings.armadilloLine = new Vector3(0, Y - 90, 25);
            enemySettings.scubadiverLine = new Vector3(0, Y - 90, 25);
            enemySettings.showPosition = new Vector3(X, Y - 60, 20);
            enemySettings.CarrierEnemyCoins = 10;
            root.AddComponent<HeroesSettings>().CoverDamageK = 0.2f;

            // The CameraMover lives on the gameplay camera's own object and is handed that camera
            // and transform; the enemy area ends 60 units right of the camera's X.
            CameraMover mover = game.gameObject.AddComponent<CameraMover>();
            mover.cam = game.cam;
            mover.myTransform = game.transform;
            mover.enemyAreaEnd = Build.Object("Enemy Area End", r, X + 60, Y).transform;
            mover.forwardDistance = 300;

            // BuildCart must come first: the heroes take its places and the horse fills in its
            // rope anchors.
            Cart cart = BuildCart(r);
            // Hero i sits on place i, so Johnny takes place 0 at x 40, the one nearest the horse,
            // and Dorothy place 3 at x -50.
            Hero[] heroes =
            {
                Cowboy("Johnny", Heros.John, cart.heroPlaceTransforms[0]),
                Cowboy("Wilford", Heros.Wilford, cart.heroPlaceTransforms[1]),
                Cowboy("Tucco", Heros.Tucco, cart.heroPlaceTransforms[2]),
                Dorothy(cart.heroPlaceTransforms[3]),
            };
            HeroController heroController = root.AddComponent<HeroController>();
            heroController.touch = game;
            heroController.hero = heroes;
            // The horse stands at X+190, 60 ahead of the cart at X+130, at the same height, 50
            // under Y.
            Horse horse = Build.Object<Horse>("Horse", r, X + 190, Y - 50, 12);
            horse.animations = Anims(horse.gameObject, Enum.GetNames(typeof(HorseAnimations)));
            // The rein's horse end hangs 10 left of and 15 above the horse, completing the anchors
            // BuildCart made.
            cart.ropeAnchors.horseAnchor = Build.Object("Rein Anchor", horse.transform, -10, 15).transform;

            // Enemies, forward enemies and pools come before the UI; the attack sign pool goes
            // under the HUD camera, so its signs are seen through that camera.
            Enemies(r);
            EnemyForwards(r, cart);
            Pools(r, cart, ui.transform);

            // Ui must run before Items and Gameplays: Items reads the manager's transform and its
            // second draggable item, and Gameplays uses its camera transform and touch agent.
            UIManager uiManager = Ui(ui, game);
            GameplayController controller = root.AddComponent<GameplayController>();
            controller.touchAgent = game;
            // Items also puts the turbo effect on the controller.
            Items(r, uiManager, controller);
            Gameplays(r, controller, uiManager);
            // The coin bubble template gets a sprite, a 24 by 24 trigger box and a MoveTo; the
            // controller keeps bubblesCount 20 and bubbleLifetime 4, under Bubbles at depth 5.
            controller.bubblePrefab = Host.Prefab("Coin Bubble");
            Build.Sprite(controller.bubblePrefab, "bubble");
            Build.Box(controller.bubblePrefab, 24, 24);
            controller.bubblePrefab.AddComponent<MoveTo>();
            controller.bubblesTransform = Build.Object("Bubbles", r, 0, 0, 5).transform;
            controller.bubblesCount = 20;
            controller.bubbleLifetime = 4;
            // The item sprites are in the order turbo, coins, health.
            controller.itemSprites = new[] { Build.Blank("turbo"), Build.Blank("coins"), Build.Blank("health") };
            // Coins Place hangs from the gameplay camera, so it moves with it; its y of 100 lies
            // inside that camera's half height of 120.
            uiManager.coinsPlace = Build.Object("Coins Place", game.transform, -190, 100).transform;
        }

        // ---- the cart and its heroes ----

        static Cart BuildCart(Transform r)
        {
            // The cart stands at X+130, 50 under Y, at depth 10.
            GameObject go = Build.Object("Cart", r, X + 130, Y - 50, 10);
            Build.Sprite(go, "cart");
            Cart cart = go.AddComponent<Cart>();
            cart.speedUnit = 15;
            // Four places 30 apart along the cart at x 40, 10, -20 and -50, all 15 up; place i is
            // named "Hero Place i".
            cart.heroPlaceTransforms = new[] { 40f, 10f, -20f, -50f }
                .Select((x, i) => Build.Object("Hero Place " + i, go.transform, x, 15).transform).ToArray();
            cart.magnetGameObject = Build.Object("Magnet", go.transform, 0, 30);
            // The magnet object starts inactive.
            cart.magnetGameObject.SetActive(false);
            // The rein is a child at depth -1 whose rope is its own transform.
            RopeAnchors anchors = Build.Object<RopeAnchors>("Rein", go.transform, 0, 0, -1);
            anchors.rope = anchors.transform;
            Build.Sprite(anchors.gameObject, "rein");
            cart.ropeAnchors = anchors;
            return cart;
        }

        /// <summary>
        /// Builds what every hero shares and hands the object back through go, so Cowboy and
        /// Dorothy can hang their own rigs on it.
        /// </summary>
        static T HeroBase<T>(string name, Heros heroName, Transform place, out GameObject go) where T : Hero
        {
            go = Build.Object(name, place);
            T hero = go.AddComponent<T>();
            hero.heroName = heroName;
            hero.myGameObject = go;
            hero.myTransform = go.transform;
            // A 30 by 40 box; Build.Box makes every box a trigger.
            hero.myCollider = Build.Box(go, 30, 40);
            hero.fallOffTime = 1;
            hero.allRenderers = new Renderer[] { Build.Sprite(go, name) };
            // One Animation with a 0.4-second clip for each CharacterAnimations name, lower-cased
            // by Anims.
            hero.animations = new[] { Anims(go, Enum.GetNames(typeof(CharacterAnimations)), 0.4f) };
            // The rage's blows come further apart than a runner's heavy-shot stagger lasts, so its
            // last blow can knock him out.
            hero.animations[0]["turbo"].clip.length = 2;
            // The health bar's place is 30 above the hero; the bar hangs from it, starts with its
            // Bar child inactive and has a show duration of 2.
            hero.healthbarPlaceHolder = Build.Object("Health Place", go.transform, 0, 30).transform;
            // The shield sprite sits at depth -1 in front of the hero, and its FadeTo works on
            // that same renderer.
            SpriteRenderer shield = Build.Sprite(Build.Object("Shield", go.transform, 0, 0, -1), "shield");
            hero.shieldEffectRenderer = shield;
            hero.shieldEffectFadeTo = shield.gameObject.AddComponent<FadeTo>();
            hero.shieldEffectFadeTo.TargetMesh = shield;
            HealthBar health = Build.Object<HealthBar>(name + " Health", hero.healthbarPlaceHolder);
            health.hero = hero;
            health.barGameObject = Build.Object("Bar", health.transform);
            health.fillTransform = Build.Object("Fill", health.barGameObject.transform).transform;
            Build.Sprite(health.fillTransform.gameObject, "health");
            health.barGameObject.SetActive(false);
            health.showDuration = 2;
            hero.healthBar = health;
            hero.sfxManager = go.AddComponent<HeroSFXManager>();
            // The shot sound's source carries a one-second placeholder clip and, like every
            // Build.Audio source, doesn't play on awake.
            hero.sfxManager.shoot = Build.Audio(go, Build.Clip("shot"));
            return hero;
        }

        /// <summary>
        /// The bang sits 20 right of its parent at depth -1 and plays a 0.2-second "shot" state
        /// that sends AnimationFinished at its end; the cowboy's gun and Dorothy's umbrella effect
        /// both use it.
        /// </summary>
        static BangAnimation Bang(Transform parent)
        {
            GameObject go = Build.Object("Bang", parent, 20, 0, -1);
            Build.Sprite(go, "bang");
            BangAnimation bang = go.AddComponent<BangAnimation>();
            bang.myGameObject = go;
            bang.myTransform = go.transform;
            bang.animator = Animator(go, "shot", 0.2f, "AnimationFinished");
            return bang;
        }

        /// <summary>The cowboys' rig (the Johnny class): a body, a head and a gun hand that turn to aim.</summary>
        static Hero Cowboy(string name, Heros heroName, Transform place)
        {
            GameObject go;
            Johnny hero = HeroBase<Johnny>(name, heroName, place, out go);
            // The body sits at the hero's origin, and head (14 up) and hand (6, 6) are its
            // children, so turning the body carries both.
            hero.body = Part("Body", go.transform, 0, 0);
            hero.head = Part("Head", hero.body.transform, 0, 14);
            hero.hand = Part("Hand", hero.body.transform, 6, 6);
            // The proxies are empty children at their part's origin.
            hero.headProxy = Build.Object("Head Proxy", hero.head.transform).transform;
            hero.rightHandProxy = Build.Object("Hand Proxy", hero.hand.transform).transform;
            // The rein hand is 4 left of the hand.
            hero.handRopeTransform = Build.Object("Rein Hand", hero.hand.transform, -4, 0).transform;
            // An empty array rather than null.
            hero.outfit5Additionals = new Renderer[0];
            // The gun is 10 right of the hand and its bang a further 20; the bang object itself
            // serves as the bang place.
            JohnnyGun gun = Build.Object<JohnnyGun>("Gun", hero.hand.transform, 10, 0);
            gun.myTransform = gun.transform;
            gun.myGameObject = gun.gameObject;
            gun.bangAnimation = Bang(gun.transform);
            gun.bangPlaceTransform = gun.bangAnimation.transform;
            gun.bulletScale = 1;
            gun.handBack = Build.Sprite(Build.Object("Hand Back", gun.transform), "hand back");
            gun.handForward = Build.Sprite(Build.Object("Hand Forward", gun.transform), "hand forward");
            hero.gun = gun;
            hero.gunProxyTransform = gun.transform;
            return hero;
        }

        static BodyPart Part(string name, Transform parent, float x, float y)
        {
            // Each body part turns itself: its RotateTo targets its own transform.
            BodyPart part = Build.Object<BodyPart>(name, parent, x, y);
            part.myTransform = part.transform;
            part.rotateTo = part.gameObject.AddComponent<RotateTo>();
            part.rotateTo.TargetTransform = part.transform;
            return part;
        }

        /// <summary>Dorothy shoots from her umbrella, which opens as her cover.</summary>
        static Hero Dorothy(Transform place)
        {
            GameObject go;
            Dorothy hero = HeroBase<Dorothy>("Dorothy", Heros.Dorothy, place, out go);
            // Her feet are a second Animation 10 below her, with every character clip plus
            // "feethanging", which Anims loops.
            Animation feet = Anims(Build.Object("Feet", go.transform, 0, -10), Enum.GetNames(typeof(CharacterAnimations)).Concat(new[] { "feethanging" }), 0.4f);
            // Replaces HeroBase's one-element array, keeping the body clips, with their 2-second
            // turbo, first and the feet second.
            hero.animations = new[] { hero.animations[0], feet };
            // The umbrella effect is a Bang under her, and her umbrella gun drives that same
            // animator.
            hero.umbrellaEffect = Bang(go.transform);
            hero.outfit5Additionals = new Renderer[0];
            hero.shootBullets = true;
            // The umbrella is 8 right of and 4 above her; its open and closed sprites are separate
            // children.
            UmbrellaGun gun = Build.Object<UmbrellaGun>("Umbrella", go.transform, 8, 4);
            gun.myTransform = gun.transform;
            gun.myGameObject = gun.gameObject;
            gun.bulletScale = 1;
            gun.openUmbrella = Build.Sprite(Build.Object("Open Umbrella", gun.transform), "open umbrella");
            gun.closedUmbrella = Build.Sprite(Build.Object("Closed Umbrella", gun.transform), "closed umbrella");
            gun.extraWeaponsRenderers = new Renderer[0];
            gun.umbrellaEffectAnimator = hero.umbrellaEffect.animator;
            hero.gun = gun;
            hero.gunProxyTransform = gun.transform;
            return hero;
        }

        // ---- enemies ----

        static void Enemies(Transform r)
        {
            // The controller is its own pool parent and starts with an empty list of active
            // enemies.
            EnemyController enemies = Build.Object<EnemyController>("Enemies", r);
            enemies.poolTransform = enemies.transform;
            enemies.activeEnemies = new List<Enemy>();
            enemies.normalJumpCurve = Hop();
            // Runner and big runner share a builder and differ only by type and scale, 1 against
            // 1.4.
            enemies.runningEnemyPrefab = Runner("Runner", EnemyType.Runner, 1);
            enemies.bigRunningEnemyPrefab = Runner("Big Runner", EnemyType.BigRunner, 1.4f);
            enemies.armadilloEnemyPrefab = Armadillo();
            // Both wizards share EnemyType.Wizard and differ only by behaviour.
            enemies.wizard1EnemyPrefab = Wizard("Wizard", WizardBehavior.HurtHeros);
            enemies.wizard2EnemyPrefab = Wizard("Jamming Wizard", WizardBehavior.MakeGunsJam);
            enemies.carrierEnemyPrefab = Carrier();
            enemies.cowEnemyPrefab = Cow();
            enemies.hedgehogEnemyPrefab = Hedgehog();
            enemies.drummerEnemyPrefab = Drummer();
            enemies.bigBossPrefab = Boss<BigBossEnemy>("Big Boss", EnemyType.BigBoss, typeof(BigBossEnemyAnimations));
            enemies.piggyBossPrefab = Boss<PiggyBossEnemy>("Piggy Boss", EnemyType.PiggyBoss, typeof(PiggyBossEnemyAnimations));
            // Broken layers take a second off too, so Piggy may end up charging every 3 seconds.
            enemies.piggyBossPrefab.GetComponent<PiggyBossEnemy>().minAttackInterval = 3;
            enemies.rhinoBossPrefab = Boss<RhinoBossEnemy>("Rhino Boss", EnemyType.RhinoBoss, typeof(RhinoBossEnemyAnimations));
            enemies.caneBossPrefab = Boss<CaneBossEnemy>("Cane Boss", EnemyType.CaneBoss, typeof(CaneBossEnemyAnimations));
        }

        static AnimationCurve Hop()
        {
            // Three keys: 0 at the start, 1 at the middle, 0 at the end. Each call makes a new
            // curve, so no two holders share one.
            return new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
        }

        /// <summary>The parts every enemy has: head, waist, collider, clips and armor.</summary>
        static T EnemyBase<T, A>(GameObject go, EnemyType type, Type clips, float height) where T : Enemy where A : Armor
        {
            // Clones wait in the enemies' area: one far out of it would be sent back to the pool
            // before its first update, with no speed taken from the cart.
            go.transform.localPosition = new Vector3(X, Y - 70, 50);
            // Head and waist sit at 70% and 30% of the height: a runner 45 high has its head at
            // 31.5 and its waist at 13.5.
            Transform head = Build.Object("Head", go.transform, 0, height * 0.7f).transform;
            Transform waist = Build.Object("Waist", go.transform, 0, height * 0.3f).transform;
            // The helmet under the head is the armor's only piece.
            Renderer helmet = Build.Sprite(Build.Object("Helmet", head), "helmet");
            Build.Sprite(go, go.name);
            T enemy = go.AddComponent<T>();
            enemy.type = type;
            enemy.myGameObject = go;
            enemy.myTransform = go.transform;
            enemy.headTransform = head;
            enemy.weistPosition = waist;
            // The box is offset up by half the height, so it spans from the feet to the top: for
            // 45 its centre is at 22.5, which is where Commands.ScreenPoint aims.
            enemy.myCollider = Build.Box(go, 30, height);
            enemy.myCollider.offset = new Vector2(0, height / 2);
            // Clip names come from the enum type passed as clips.
            enemy.animations = new[] { Anims(go, Enum.GetNames(clips)) };
            // The caller picks the armor type: runners get MultiSetArmor, the other enemies plain
            // Armor.
            A armor = go.AddComponent<A>();
            armor.pieces = new[] { helmet };
            enemy.armor = armor;
            return enemy;
        }

        static GameObject Runner(string name, EnemyType type, float scale)
        {
            GameObject go = Host.Prefab(name);
            // The scale goes on the root, so everything under it grows by 1.4 for the big runner.
            go.transform.localScale = new Vector3(scale, scale, 1);
            // The body is built first so the armor sets and weapons can hang from it.
            Transform body = Build.Object("Body", go.transform).transform;
            Renderer[] sets = { Build.Sprite(Build.Object("Armor A", body), "armor a"), Build.Sprite(Build.Object("Armor B", body), "armor b") };
            Renderer[] weapons = { Build.Sprite(Build.Object("Club", body), "club"), Build.Sprite(Build.Object("Axe", body), "axe") };
            RunningEnemy enemy = EnemyBase<RunningEnemy, MultiSetArmor>(go, type, typeof(RunningEnemyAnimations), 45);
            // The runner's heavy-shot clip is cut to 0.3 s, well under the heroes' 2-second turbo
            // clip.
            enemy.animations[0]["gotheavyshot"].clip.length = 0.3f;
            ((MultiSetArmor)enemy.armor).sets = sets;
            enemy.weaponRenderers = weapons;
            // The RotateTo turns the body, carrying the armor sets and weapons with it.
            enemy.rotate = body.gameObject.AddComponent<RotateTo>();
            enemy.rotate.TargetTransform = body;
            enemy.jumpCurve = Hop();
            enemy.tntCurve = Hop();
            enemy.Duration = 0.6f;
            return go;
        }

        static GameObject Armadillo()
        {
            GameObject go = Host.Prefab("Armadillo");
            // The armadillo is built 25 high, with jumpHeight 40, hitJumpHeight 90 and
            // attackInterval 6.
            ArmadilloEnemy enemy = EnemyBase<ArmadilloEnemy, Armor>(go, EnemyType.Armadillo, typeof(ArmadilloEnemyAnimations), 25);
            enemy.jumpCurve = Hop();
            enemy.jumpHeight = 40;
            enemy.hitJumpHeight = 90;
            enemy.attackInterval = 6;
            return go;
        }

        static GameObject Wizard(string name, WizardBehavior behavior)
        {
            GameObject go = Host.Prefab(name);
            Transform body = Build.Object("Body", go.transform).transform;
            WizardEnemy enemy = EnemyBase<WizardEnemy, Armor>(go, EnemyType.Wizard, typeof(WizardEnemyAnimations), 40);
            // The MoveTo moves the body, so the wand at (15, 20) on it moves along.
            enemy.leftAndRightMoveTo = body.gameObject.AddComponent<MoveTo>();
            enemy.leftAndRightMoveTo.TargetTransform = body;
            enemy.wandTransform = Build.Object("Wand", body, 15, 20).transform;
            enemy.bulletSprite = Build.Blank("magic");
            enemy.behavior = behavior;
            return go;
        }

        static GameObject Carrier()
        {
            GameObject go = Host.Prefab("Carrier");
            Transform item = Build.Object("Item", go.transform, 0, 40).transform;
            CarrierEnemy enemy = EnemyBase<CarrierEnemy, Armor>(go, EnemyType.Carrier, typeof(CarrierEnemyAnimations), 35);
            enemy.itemTransform = item;
            // One sprite per CarriyingItem name, each named after it, in the order Enum.GetNames
            // gives, which is sorted by value.
            enemy.itemRenderers = Enum.GetNames(typeof(CarriyingItem))
                .Select(n => (Renderer)Build.Sprite(Build.Object(n, item), n)).ToArray();
            return go;
        }

        static GameObject Cow()
        {
            GameObject go = Host.Prefab("Cow");
            CowEnemy enemy = EnemyBase<CowEnemy, Armor>(go, EnemyType.Cow, typeof(CowEnemyAnimations), 50);
            enemy.dieCurve = Hop();
            enemy.backTransform = Build.Object("Back", go.transform, 0, 30).transform;
            return go;
        }

        /// <summary>The hedgehog runs as its body and curls into its shell, which has clips of its own.</summary>
        static GameObject Hedgehog()
        {
            GameObject go = Host.Prefab("Hedgehog");
            // Body and shell are separate children, so either can be shown without the other; the
            // shell sits 12 up.
            GameObject body = Build.Object("Body", go.transform);
            Build.Sprite(body, "hedgehog body");
            GameObject shell = Build.Object("Shell", go.transform, 0, 12);
            HedgehogEnemy enemy = EnemyBase<HedgehogEnemy, Armor>(go, EnemyType.Hedgehog, typeof(HedgehogEnemyAnimations), 25);
            enemy.bodyGameObject = body;
            enemy.shellGameObject = shell;
            enemy.shellTransform = shell.transform;
            // The shell gets a MeshRenderer, not a sprite.
            enemy.shellRenderer = shell.AddComponent<MeshRenderer>();
            enemy.shellAnimations = Anims(shell, Enum.GetNames(typeof(HedgehogShellAnimations)));
            enemy.jumpCurve = Hop();
            return go;
        }

        /// <summary>The drummer rides a cow and plays two drums in turn.</summary>
        static GameObject Drummer()
        {
            GameObject go = Host.Prefab("Drummer");
            DrummerEnemy enemy = EnemyBase<DrummerEnemy, Armor>(go, EnemyType.Drummer, typeof(DrummerEnemyAnimations), 35);
            // Two sources with no clip and two clips, kept as parallel arrays.
            enemy.drumPlayers = new[] { Build.Audio(go), Build.Audio(go) };
            enemy.drumClips = new[] { Build.Clip("drum 1"), Build.Clip("drum 2") };
            return go;
        }

        static void EnemyForwards(Transform r, Cart cart)
        {
            EnemyForwardController controller = Build.Object<EnemyForwardController>("Forward Enemies", r);
            // Cart Front is 90 ahead of the cart's origin, at X+220 in the scene, beyond the horse
            // at X+190.
            Transform front = Build.Object("Cart Front", cart.transform, 90, 0).transform;
            // Builds one forward enemy: inactive, a 40 by 40 box, 60 under Y at depth 15, with
            // startDistance 100, damageAmount 1 and shootCount 3.
            Func<string, EnemyForward> forward = name =>
            {
                GameObject go = Build.Object(name, controller.transform, 0, Y - 60, 15);
                Build.Sprite(go, name);
                EnemyForward enemy = go.AddComponent<EnemyForward>();
                enemy.myGameObject = go;
                enemy.myTransform = go.transform;
                enemy.myCollider = Build.Box(go, 40, 40);
                enemy.animations = Anims(go, Enum.GetNames(typeof(GeneralEnemyForwardAnimations)));
                enemy.cartFront = front;
                enemy.startDistance = 100;
                enemy.damageAmount = 1;
                enemy.shootCount = 3;
                go.SetActive(false);
                return enemy;
            };
            // Three Little Ones is a one-element array; the general forward enemies are two.
            controller.threeLittleOnes = new[] { forward("Three Little Ones") };
            controller.generalEnemies = new[] { forward("Forward Enemy 1"), forward("Forward Enemy 2") };
        }

        static void Pools(Transform r, Cart cart, Transform hud)
        {
            // Twenty bullets at speed 600 from the Bullet template.
            BulletsPool bullets = Build.Object<BulletsPool>("Bullets", r);
            bullets.bulletPrefab = Host.Prefab("Bullet");
            Build.Sprite(bullets.bulletPrefab, "bullet");
            bullets.count = 20;
            bullets.speed = 600;

            // The magic template's scale, colour and move tweens all target the magic itself; six
            // are pooled with the cart as their target.
            WizardMagicPool magics = Build.Object<WizardMagicPool>("Wizard Magics", r);
            GameObject magic = Host.Prefab("Wizard Magic");
            WizardMagic m = magic.AddComponent<WizardMagic>();
            m.myGameObject = magic;
            m.myTransform = magic.transform;
            m.sprite = Build.Sprite(magic, "magic");
            m.scaleTo = magic.AddComponent<ScaleTo>();
            m.scaleTo.TargetMesh = magic.transform;
            m.colorTo = magic.AddComponent<MeshColorTo>();
            m.colorTo.TargetMesh = m.sprite;
            m.moveTo = magic.AddComponent<MoveTo>();
            m.moveTo.TargetTransform = magic.transform;
            magics.magicPrefab = magic;
            magics.count = 6;
            magics.target = cart.transform;

            // Ten attack signs, parented to the transform passed as hud.
            AttackSignPool signs = Build.Object<AttackSignPool>("Attack Signs", hud);
            signs.poolTransform = signs.transform;
            signs.attackSignPrefab = Host.Prefab("Attack Sign");
            Build.Sprite(signs.attackSignPrefab, "attack");
            AttackSign sign = signs.attackSignPrefab.AddComponent<AttackSign>();
            sign.myGameObject = signs.attackSignPrefab;
            sign.myTransform = signs.attackSignPrefab.transform;
            signs.count = 10;
        }

        // ---- gameplays ----

        static void Gameplays(Transform r, GameplayController controller, UIManager ui)
        {
            // All five gameplays share one object, and controller.gameplays lists them as
            // tutorial, random, designed, TNT, turbo.
            GameObject go = Build.Object("Gameplays", r);
            GameplayTutorial tutorial = go.AddComponent<GameplayTutorial>();
            tutorial.type = GameplayType.Tutorial;
            RandomGameplay random = go.AddComponent<RandomGameplay>();
            random.type = GameplayType.Random;
            random.maxAliveEnemies = 6;
            random.maxOfEachKind = 12;
            random.startInterval = 4;
            random.minInterval = 1.5f;
            random.intervalStep = 0.1f;
            random.forwardInterval = 30;
            LevelGameplay level = go.AddComponent<LevelGameplay>();
            level.type = GameplayType.Designed;
            level.waveIndicator = WaveIndicator(ui.transform);
            TNTTutroial tnt = go.AddComponent<TNTTutroial>();
            tnt.type = GameplayType.TNTTurotial;
            // Both item tutorials set resumeGameplayAfterTutorial.
            tnt.resumeGameplayAfterTutorial = true;
            TurboTutroial turbo = go.AddComponent<TurboTutroial>();
            turbo.type = GameplayType.TurboTutorial;
            turbo.resumeGameplayAfterTutorial = true;
            controller.gameplays = new GameplayBase[] { tutorial, random, level, tnt, turbo };
            // Unlocks are tied to world 0, levels 3, 6 and 9, for Wilford, Dorothy and Tucco.
            controller.unlockHeroes = new[]
            {
                new UnlockHeroesLevel { worldIndex = 0, levelIndex = 3, hero = Heros.Wilford },
                new UnlockHeroesLevel { worldIndex = 0, levelIndex = 6, hero = Heros.Dorothy },
                new UnlockHeroesLevel { worldIndex = 0, levelIndex = 9, hero = Heros.Tucco },
            };
            // The tutorials share one dialogue box and one hand, seen through the HUD camera.
            DialogueBox dialogBox = Tester.DialogueBox(ui.cameraTransform, ui.touchAgent);
            Hand hand = TutorialHand(ui.cameraTransform);
            // Only the three tutorials get the box and hand; the random and designed gameplays get
            // neither.
            foreach (TutorialBase t in new TutorialBase[] { tutorial, tnt, turbo })
            {
                t.dialogBox = dialogBox;
                t.hand = hand;
            }
            controller.levelGameplay = level;
            controller.randomGameplay = random;
        }

        /// <summary>The pointing hand: looping "Tap" and "DoubleTap" clips; it starts hidden.</summary>
        static Hand TutorialHand(Transform camera)
        {
            // The hand hangs from the HUD camera at depth 2; its clip names keep their case,
            // unlike those made by Anims.
            GameObject go = Build.Object("Tutorial Hand", camera, 0, 0, 2);
            Build.Sprite(go, "hand");
            Hand hand = go.AddComponent<Hand>();
            hand.myGameObject = go;
            hand.myTransform = go.transform;
            hand.anim = go.AddComponent<Animation>();
            foreach (string gesture in new[] { "Tap", "DoubleTap" })
            {
                AnimationClip clip = Build.Anim(gesture);
                clip.wrapMode = WrapMode.Loop;
                hand.anim.AddClip(clip, gesture);
            }
            go.SetActive(false);
            return hand;
        }

        static WaveProgressIndicator WaveIndicator(Transform parent)
        {
            // The wave bar is 75 up on the UI.
            GameObject go = Build.Object("Wave Progress", parent, 0, 75);
            WaveProgressIndicator wave = go.AddComponent<WaveProgressIndicator>();
            wave.myGameObject = go;
            wave.myTransform = go.transform;
            wave.contentTransform = Build.Object("Content", go.transform).transform;
            // A controller of its own with two 0.5-second states, each naming the message sent at
            // its end: _ItIsIn and _ItIsOut.
            RuntimeAnimatorController inOut = new RuntimeAnimatorController { name = "Wave Progress" };
            inOut.AddState("in", 0.5f, null, "_ItIsIn");
            inOut.AddState("out", 0.5f, "goout", "_ItIsOut");
            wave.myAnimator = go.AddComponent<Animator>();
            wave.myAnimator.runtimeAnimatorController = inOut;
            // Value bar and indicator start at x -80, which matches startX, and the flag stands at
            // 80, matching endX.
            wave.valueBarTransform = Build.Object("Value Bar", wave.contentTransform, -80, 0).transform;
            wave.indicatorTransform = Build.Object("Indicator", wave.contentTransform, -80, 0).transform;
            wave.indicatorAnimator = wave.indicatorTransform.gameObject.AddComponent<Animator>();
            wave.flagAnimator = Build.Object("Flag", wave.contentTransform, 80, 0).AddComponent<Animator>();
            // The wave text is a TextLocalizer added to a TextMesh 12 up, with no font options and
            // one tag for each of four stages.
            wave.text = Build.TextMesh("Wave Text", wave.contentTransform, 0, 12).gameObject.AddComponent<SytaVel.TextLocalizer>();
            wave.text.options = new SytaVel.FontOptions[0];
            wave.textTags = new[] { SytaVel.Strings.WARMING_UP, SytaVel.Strings.HALF_WAY_THERE, SytaVel.Strings.ALMOST_THERE, SytaVel.Strings.SURVIVED };
            wave.startX = -80;
            wave.endX = 80;
            wave.duration = 1;
            return wave;
        }

        // ---- the HUD, signs and menus (HUD camera) ----

        static UIManager Ui(TouchAgent ui, TouchAgent game)
        {
            // The UI root is a child of the HUD camera at depth 10.
            GameObject go = Build.Object("UI", ui.transform, 0, 0, 10);
            Transform u = go.transform;
            UIManager manager = go.AddComponent<UIManager>();
            manager.touchAgent = ui;
            manager.cameraTransform = ui.transform;
            // CameraInfo sits on the HUD camera's object and points at the HUD camera.
            manager.cameraInfo = ui.gameObject.AddComponent<CameraInfo>();
            manager.cameraInfo.cam = ui.cam;
            manager.cameraInfo.cameraTransform = ui.transform;
            // Pause is at (160, 85), inside the HUD camera's half height of 100.
            manager.pauseButton = Build.ColorButton("Pause Button", u, 160, 85, 20, 20, ui);
            manager.turboSelectionColor = new Color(1, 0.6f, 0, 1);
            manager.healthSelectionColor = new Color(0, 1, 0.3f, 1);

            Transform signs = Build.Object("Signs", u).transform;
            // Gun jam signs stay active and carry a 28 by 36 box at depth -2; the reloading and
            // health-need signs start inactive and have no box.
            manager.gunjamSigns = Many(5, i =>
            {
                GameObject s = Build.Object("Gun Jam Sign " + i, signs, 0, 0, -2);
                GunJamSign sign = s.AddComponent<GunJamSign>();
                sign.myGameObject = s;
                sign.myTransform = s.transform;
                sign.myCollider = Build.Box(s, 28, 36);
                sign.fillTransform = Build.Object("Fill", s.transform).transform;
                sign.tapsToUnjam = 3;
                return sign;
            });
            manager.reloadingSigns = Many(5, i =>
            {
                GameObject s = Build.Object("Reloading Sign " + i, signs);
                ReloadingSign sign = s.AddComponent<ReloadingSign>();
                sign.myGameObject = s;
                sign.myTransform = s.transform;
                s.SetActive(false);
                return sign;
            });
            manager.healthNeedSigns = Many(5, i =>
            {
                GameObject s = Build.Object("Health Need Sign " + i, signs);
                HealthNeedSign sign = s.AddComponent<HealthNeedSign>();
                sign.myGameObject = s;
                sign.myTransform = s.transform;
                sign.duration = 8;
                s.SetActive(false);
                return sign;
            });
            manager.selectionSigns = Many(5, i => Selection(signs, i));
            // Five zero offsets for gun jam signs, five of 30 up for health-need signs and seven
            // zero offsets for selection signs.
            manager.gunJamSignOffsets = new Vector3[5];
            // Vector3 is a struct, so Repeat yields five equal copies of (0, 30, 0).
            manager.healthNeedSignOffsets = Enumerable.Repeat(new Vector3(0, 30), 5).ToArray();
            manager.selectionSignOffsets = new Vector3[7];
            manager.testPoints = new Transform[0];
            // Protection bubbles and the healing effect hang from game.transform.parent, the scene
            // root, so they stand in the gameplay world rather than on the HUD.
            manager.protectionBubbles = Many(10, i =>
            {
                GameObject b = Build.Object("Protection Bubble", game.transform.parent);
                ProtectionBubble bubble = b.AddComponent<ProtectionBubble>();
                bubble.myGameObject = b;
                bubble.myTransform = b.transform;
                b.SetActive(false);
                return bubble;
            });
            manager.healingEffect = Build.Object<HealingEffect>("Healing Effect", game.transform.parent);
            manager.healingEffect.myGameObject = manager.healingEffect.gameObject;
            manager.healingEffect.myTransform = manager.healingEffect.transform;
            manager.healingEffect.duration = 1;
            manager.healingEffect.gameObject.SetActive(false);

            manager.alarm = Alarm(u, ui);
            // Depth order inside the UI: blood at -4, black screen -5, pause, score and offers -6,
            // coin request -7, coin window -8; lower values lie nearer the HUD camera, which sits
            // at -10.
            manager.backMenuBlackScreen = Build.Sprite(Build.Object("Back Menu Black Screen", u, 0, 0, -5), "black");
            manager.backMenuBlackScreen.enabled = false;
            manager.bloodyScreen = Bloody(u);
            // Two level edit texts, at y 60 and 50.
            manager.levelEditTexts = new[] { Build.TextMesh("Level Edit Text 1", u, 0, 60), Build.TextMesh("Level Edit Text 2", u, 0, 50) };
            manager.pauseMenu = Pause(u, ui);
            manager.scoreTablet = Score(u, ui);
            // The buy coins menu starts inactive.
            manager.buyCoinsMenu = Build.Object<BuyCoinsMenu>("Buy Coins Menu", u);
            manager.buyCoinsMenu.gameObject.SetActive(false);
            manager.offersMenu = Offers(u, ui);
            manager.inGameCoinWindow = CoinWindow(u, ui);
            // Hud comes last, and its items become draggableItems: turbo at 0, health box at 1.
            manager.draggableItems = Hud(u, ui);
            return manager;
        }

        static T[] Many<T>(int count, Func<int, T> make)
        {
            // Select is lazy; ToArray makes all count items at once, calling make with 0 to
            // count-1 in order.
            return Enumerable.Range(0, count).Select(make).ToArray();
        }

        static SelectionSign Selection(Transform parent, int i)
        {
            // Each selection sign is two halves and a line carrying a circle, under a root at
            // depth -1.
            GameObject go = Build.Object("Selection Sign " + i, parent, 0, 0, -1);
            SelectionSign sign = go.AddComponent<SelectionSign>();
            sign.myGameObject = go;
            sign.firstHalfGameObject = Build.Object("First Half", go.transform);
            sign.firstHalfTransform = sign.firstHalfGameObject.transform;
            sign.firstHalfSprite = Build.Sprite(sign.firstHalfGameObject, "selection");
            sign.secondHalfGameObject = Build.Object("Second Half", go.transform);
            sign.secondHalfTransform = sign.secondHalfGameObject.transform;
            Build.Sprite(sign.secondHalfGameObject, "target");
            sign.lineGameObject = Build.Object("Line", go.transform);
            sign.lineTransform = sign.lineGameObject.transform;
            sign.circleGameObject = Build.Object("Circle", sign.lineTransform);
            Build.Sprite(sign.circleGameObject, "circle");
            sign.rotationSpeed = 100;
            // Idle lasts 1 s and sends nothing at its end; activated lasts 0.5 s, is added with
            // "activate" and sends ActivatingAnimationDone at its end.
            sign.animator = Animator(go, "idle", 1, null);
            sign.animator.runtimeAnimatorController.AddState("activated", 0.5f, "activate", "ActivatingAnimationDone");
            return sign;
        }

        static AlarmSign Alarm(Transform parent, TouchAgent ui)
        {
            // The alarm sits at (150, 20); its box is on the sign object, while the scale and move
            // tweens work on the mark child, with scaleAmount 1.2.
            GameObject go = Build.Object("Alarm Sign", parent, 150, 20);
            AlarmSign alarm = go.AddComponent<AlarmSign>();
            alarm.myGameObject = go;
            GameObject mark = Build.Object("Alarm Mark", go.transform);
            Build.Sprite(mark, "alarm");
            alarm.myCollider = Build.Box(go, 30, 30);
            alarm.scaleTo = mark.AddComponent<ScaleTo>();
            alarm.scaleTo.TargetMesh = mark.transform;
            alarm.moveTo = mark.AddComponent<MoveTo>();
            alarm.moveTo.TargetTransform = mark.transform;
            alarm.scaleAmount = 1.2f;
            alarm.alarmSound = Build.Audio(go, Build.Clip("alarm"));
            return alarm;
        }

        static BloodyScreen Bloody(Transform parent)
        {
            GameObject go = Build.Object("Bloody Screen", parent, 0, 0, -4);
            BloodyScreen screen = go.AddComponent<BloodyScreen>();
            screen.myGameObject = go;
            screen.sprite = Build.Sprite(go, "blood");
            screen.fadeTo = go.AddComponent<FadeTo>();
            screen.fadeTo.TargetMesh = screen.sprite;
            // Half-transparent red for hurt and half-transparent white for defended, faded on the
            // screen's own sprite.
            screen.hurtColor = new Color(1, 0, 0, 0.5f);
            screen.defendedColor = new Color(1, 1, 1, 0.5f);
            go.SetActive(false);
            return screen;
        }

        static PauseMenu Pause(Transform parent, TouchAgent ui)
        {
            PauseMenu menu = Build.Object<PauseMenu>("Pause Menu", parent, 0, 0, -6);
            menu.panel = Build.Object("Pause Panel", menu.transform);
            menu.actions = new[] { MenuAction.Resume, MenuAction.Restart, MenuAction.Menu, MenuAction.Store };
            // One ColorButton per action, named from it, such as "Resume Button", 30 apart at y
            // 45, 15, -15 and -45. Hiding the panel hides them, so Commands can tap them only once
            // the panel is active.
            menu.buttons = menu.actions
                .Select((a, i) => Build.ColorButton(a + " Button", menu.panel.transform, 0, 45 - i * 30, 80, 24, ui)).ToArray();
            menu.panel.SetActive(false);
            return menu;
        }

        static ScoreTablet Score(Transform parent, TouchAgent ui)
        {
            ScoreTablet tablet = Build.Object<ScoreTablet>("Score Tablet", parent, 0, 0, -6);
            tablet.panel = Build.Object("Score Panel", tablet.transform);
            Transform p = tablet.panel.transform;
            // The texts stand at y 60, 35, 15 and -5, and the two buttons at x -50 and 50, 50
            // down.
            tablet.titleText = Build.TextMesh("Score Title", p, 0, 60);
            tablet.starsText = Build.TextMesh("Score Stars", p, 0, 35);
            tablet.timeText = Build.TextMesh("Score Time", p, 0, 15);
            tablet.coinsText = Build.TextMesh("Score Coins", p, 0, -5);
            tablet.restartButton = Build.ColorButton("Score Restart", p, -50, -50, 80, 24, ui);
            tablet.continueButton = Build.ColorButton("Score Continue", p, 50, -50, 80, 24, ui);
            tablet.panel.SetActive(false);
            return tablet;
        }

        /// <summary>The HUD; returns the draggable turbo and health box, as UIManager lists them.</summary>
        static DraggingOnHeroItem[] Hud(Transform parent, TouchAgent ui)
        {
            HUD hud = Build.Object<HUD>("HUD", parent);
            hud.coverBar = Bar("Cover Bar", hud.transform, -140, -80, ui);
            hud.horseBar = Bar("Horse Bar", hud.transform, -80, -80, ui);

            // The TNT slot is a ColorButton with its HudItemSlot on the same object; turbo uses a
            // plain object carrying both its draggable item and its slot; the health box is
            // draggable only and has no slot.
            hud.tntButton = Build.ColorButton("TNT Slot", hud.transform, 140, -80, 26, 26, ui);
            hud.tntSlot = Slot(hud.tntButton.gameObject, "TNT", true, ui);
            GameObject turbo = Build.Object("Turbo Slot", hud.transform, 90, -80);
            hud.turboItem = Draggable(turbo, "turbo");
            hud.turboSlot = Slot(turbo, "Turbo", false, ui);
            hud.healthItem = Draggable(Build.Object("Health Box", hud.transform, 40, -80), "health box");
            // Order matters: Items reads index 1 as the health box.
            return new[] { hud.turboItem, hud.healthItem };
        }

        static HudBar Bar(string name, Transform parent, float x, float y, TouchAgent ui)
        {
            GameObject go = Build.Object(name, parent, x, y);
            Build.Sprite(go, name);
            HudBar bar = go.AddComponent<HudBar>();
            // A 50 by 20 box, with a back light behind it at depth 1, inactive.
            bar.myCollider = Build.Box(go, 50, 20);
            bar.fillTransform = Build.Object("Fill", go.transform).transform;
            bar.backLight = Build.Object("Back Light", go.transform, 0, 0, 1);
            bar.backLight.SetActive(false);
            return bar;
        }

        static HudItemSlot Slot(GameObject go, string name, bool tnt, TouchAgent ui)
        {
            HudItemSlot slot = go.AddComponent<HudItemSlot>();
            slot.myTransform = go.transform;
            slot.isTNT = tnt;
            // The count sits 15 below and the plus button, 12 by 12 at (14, 14), is kept as its
            // GameObject.
            slot.countText = Build.TextMesh(name + " Count", go.transform, 0, -15);
            slot.plusButton = Build.ColorButton(name + " Plus", go.transform, 14, 14, 12, 12, ui).gameObject;
            return slot;
        }

        static DraggingOnHeroItem Draggable(GameObject go, string art)
        {
            DraggingOnHeroItem item = go.AddComponent<DraggingOnHeroItem>();
            // A 26 by 26 box; the icon child in front at depth -1 carries the art.
            item.myCollider = Build.Box(go, 26, 26);
            item.iconTransform = Build.Object("Icon", go.transform, 0, 0, -1).transform;
            Build.Sprite(item.iconTransform.gameObject, art);
            return item;
        }

        // ---- items, bosses and the in-game menus ----

        static GameObject Boss<T>(string name, EnemyType type, Type clips) where T : Enemy
        {
            GameObject go = Host.Prefab(name);
            // Bosses are scaled 1.8 and built 50 high.
            go.transform.localScale = new Vector3(1.8f, 1.8f, 1);
            T boss = EnemyBase<T, Armor>(go, type, clips, 50);
            // Loops wildrun and cartgrabbed only where the boss's clip enum has them; the null
            // check skips a clip the boss lacks.
            foreach (string loop in new[] { "wildrun", "cartgrabbed" })
                if (boss.animations[0][loop] != null)
                    boss.animations[0][loop].wrapMode = WrapMode.Loop;
            boss.attackSignScale = 1.2f;
            return go;
        }

        /// <summary>
        /// The TNT barrels on the road behind the cart, the turbo glow, the coin request window and
        /// the health boxes' count.
        /// </summary>
        static void Items(Transform r, UIManager manager, GameplayController controller)
        {
            TNTMarkerPool pool = Build.Object<TNTMarkerPool>("TNT Barrels", r);
            // The TNT drop point is 60 left of X, 75 under Y at depth 40, with dropSpread 30; the
            // three barrels start inactive.
            pool.dropTransform = Build.Object("TNT Drop", r, X - 60, Y - 75, 40).transform;
            pool.dropSpread = 30;
            pool.markers = Many(3, i =>
            {
                GameObject go = Build.Object("TNT Barrel", pool.transform);
                TNTMarker marker = go.AddComponent<TNTMarker>();
                marker.myGameObject = go;
                marker.myTransform = go.transform;
                marker.myCollider = Build.Box(go, 20, 24);
                marker.barrelRenderer = Build.Sprite(go, "tnt barrel");
                marker.explosion = Build.Object("Explosion", go.transform, 0, 0, -1);
                Build.Sprite(marker.explosion, "explosion");
                marker.explosionSound = Build.Audio(go, Build.Clip("explosion"));
                go.SetActive(false);
                return marker;
            });

            // The turbo effect sits at the camera's spot at depth 5, with the rage sound,
            // inactive.
            GameObject turbo = Build.Object("Turbo Effect", r, X, Y, 5);
            controller.turboEffect = turbo.AddComponent<TurboEffect>();
            controller.turboEffect.myGameObject = turbo;
            controller.turboEffect.myTransform = turbo.transform;
            controller.turboEffect.sound = Build.Audio(turbo, Build.Clip("rage"));
            Build.Sprite(turbo, "turbo glow");
            turbo.SetActive(false);

            Transform u = manager.transform;
            // The CoinRequestWindow component stays on an active object; only its Coin Request
            // child, holding the 60 by 60 box, item sprite and price text, is made inactive.
            CoinRequestWindow request = Build.Object<CoinRequestWindow>("Coin Request Window", u, 0, 20, -7);
            request.myGameObject = Build.Object("Coin Request", request.transform);
            request.myCollider = Build.Box(request.myGameObject, 60, 60);
            request.itemSprite = Build.Sprite(Build.Object("Requested Item", request.myGameObject.transform, 0, 8, -1), "item");
            request.priceText = Build.TextMesh("Coin Request Price", request.myGameObject.transform, 0, -18);
            // One sprite per CoinRequestWindowItem name; the prices 150, 100 and 100 go by index.
            request.itemSprites = Enum.GetNames(typeof(CoinRequestWindowItem)).Select(n => Build.Blank(n)).ToArray();
            request.prices = new[] { 150, 100, 100 };
            request.fadeAwayTime = 3;
            request.myGameObject.SetActive(false);

            HealthPackage health = Build.Object<HealthPackage>("Health Package", u);
            // The health count hangs 15 under the health box from Hud, manager.draggableItems[1],
            // which is why Ui must already have run.
            health.countText = Build.TextMesh("Health Count", manager.draggableItems[1].transform, 0, -15);
        }

        /// <summary>The extra features for coins, opened from the HUD's offers button.</summary>
        static OffersMenu Offers(Transform parent, TouchAgent ui)
        {
            // The offers button isn't kept; its handler looks up UIManager.Instance when pressed,
            // not at build time.
            Build.ColorButton("Offers Button", parent, 130, 85, 20, 20, ui).OnPressed += b => UIManager.Instance.OffersMenu();
            GameObject go = Build.Object("Offers Menu", parent, 0, 0, -6);
            OffersMenu menu = go.AddComponent<OffersMenu>();
            menu.myGameObject = go;
            menu.closeButton = Build.ColorButton("Offers Done", go.transform, 0, -60, 80, 24, ui);
            string[] names = { "Coin Magnet Offer", "Extra Protection Offer", "Extra Power Offer" };
            SytaVel.Strings[] titles = { SytaVel.Strings.COINMAGNET, SytaVel.Strings.ExtraProtection, SytaVel.Strings.ExtraPower };
            // Three feature buttons at x -60, 0 and 60, 10 up, each 50 by 50.
            menu.featureButtons = names.Select((n, i) => Build.ColorButton(n, go.transform, -60 + i * 60, 10, 50, 50, ui)).ToArray();
            // The Select also calls Store.Label for a title 30 above each button, and ToArray runs
            // it for all three; prices 200, 300 and 300 line up with names by index.
            menu.priceTexts = menu.featureButtons.Select((b, i) =>
            {
                Store.Label(names[i] + " Title", b.transform, 0, 30, titles[i]);
                return Build.TextMesh(names[i] + " Price", b.transform, 0, -30);
            }).ToArray();
            menu.prices = new[] { 200, 300, 300 };
            go.SetActive(false);
            return menu;
        }

        /// <summary>The coin packs of the billing, over everything else while the game waits.</summary>
        static InGameCoinWindow CoinWindow(Transform parent, TouchAgent ui)
        {
            GameObject go = Build.Object("In-Game Coin Window", parent, 0, 0, -8);
            InGameCoinWindow window = go.AddComponent<InGameCoinWindow>();
            window.myGameObject = go;
            window.closeButton = Build.ColorButton("Coin Window Close", go.transform, 0, -70, 80, 24, ui);
            // Five pack buttons at x -120, -60, 0, 60 and 120, 20 up, each with its text 30 below.
            window.packButtons = Many(5, i => Build.ColorButton("Coin Pack " + i, go.transform, -120 + i * 60, 20, 50, 50, ui));
            window.packTexts = window.packButtons.Select((b, i) => Build.TextMesh("Coin Pack Text " + i, b.transform, 0, -30)).ToArray();
            return window;
        }

        // ---- the additive world scenes ----

        static void BuildWorld(int world)
        {
            GameObject root = Build.Object("World " + world);
            // Only the ground layer is stored on BackgroundManager; the hills layer is built under
            // the root but kept nowhere here. The cemetery is 600 left of X.
            BackgroundManager background = root.AddComponent<BackgroundManager>();
            background.cemeteryTransform = Build.Object("Cemetery", root.transform, X - 600, Y - 60).transform;
            // Ground has layerAmount 1, 90 under Y at depth 90; hills have 0.3, 40 above Y at
            // depth 95.
            background.groundLayer = Layer(root.transform, "Ground " + world, 1, -90, 90);
            Layer(root.transform, "Hills " + world, 0.3f, 40, 95);
        }

        static BackgroundLayer Layer(Transform parent, string name, float amount, float y, float z)
        {
            // Each layer sits at the origin of its own holder, which is placed at X and at Y plus
            // the given offset; every layer is 600 wide.
            GameObject holder = Build.Object(name + " Holder", parent, X, Y + y, z);
            BackgroundLayer layer = Build.Object<BackgroundLayer>(name, holder.transform);
            layer.layerAmount = amount;
            layer.width = 600;
            layer.myTransform = layer.transform;
            Build.Sprite(layer.gameObject, name);
            return layer;
        }

        // ---- placeholder animation ----

        /// <summary>A legacy Animation holding a clip for each name, lower-cased; run and idle loop.</summary>
        static Animation Anims(GameObject go, IEnumerable<string> names, float length = 1)
        {
            Animation animation = go.AddComponent<Animation>();
            foreach (string name in names)
            {
                // Lookups elsewhere use the lower-case form, such as ["turbo"] and
                // ["gotheavyshot"]; a name like Run becomes "run" and loops, as do runfast and
                // feethanging.
                AnimationClip clip = Build.Anim(name.ToLower(), length);
                if (clip.name == "run" || clip.name == "idle" || clip.name == "runfast" || clip.name == "feethanging")
                    clip.wrapMode = WrapMode.Loop;
                animation.AddClip(clip, clip.name);
            }
            return animation;
        }

        /// <summary>An Animator whose first state plays on enable and sends endEvent at its end.</summary>
        static Animator Animator(GameObject go, string state, float length, string endEvent)
        {
            Animator animator = go.AddComponent<Animator>();
            // Each call makes its own controller, so the extra state Selection adds reaches only
            // that sign's animator.
            animator.runtimeAnimatorController = new RuntimeAnimatorController { name = go.name };
            animator.runtimeAnimatorController.AddState(state, length, null, endEvent);
            return animator;
        }
    }
}
