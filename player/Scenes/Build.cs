// What the scene builders share: objects, components and blank placeholder art, made the way the
// editor made them. Placeholders stand for missing art: a sprite is a blank texture, a sound or
// an animation clip is a name and a length.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Player.Scenes
{
    public static class Build
    {
        public static GameObject Object(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
        {
            GameObject go = new GameObject(name);
            if (parent != null)
                go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        /// <summary>A new object holding one component of that type.</summary>
        public static T Object<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component
        {
            return Object(name, parent, x, y, z).AddComponent<T>();
        }

        /// <summary>An orthographic camera and the touch agent that reads touches through it.</summary>
        public static TouchAgent Camera(string name, Transform parent, float x, float y, float size)
        {
            GameObject go = Object(name, parent, x, y, -10);
            Camera cam = go.AddComponent<Camera>();
            cam.orthographic = true;
            cam.orthographicSize = size;
            TouchAgent agent = go.AddComponent<TouchAgent>();
            agent.cam = cam;
            return agent;
        }

        public static BoxCollider2D Box(GameObject go, float width, float height)
        {
            BoxCollider2D box = go.AddComponent<BoxCollider2D>();
            box.size = new Vector2(width, height);
            box.isTrigger = true;
            return box;
        }

        public static SpriteRenderer Sprite(GameObject go, string art)
        {
            SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
            renderer.sprite = Blank(art);
            return renderer;
        }

        /// <summary>
        /// A button of the game's own kind, as its Collect info action sets it up: a sprite, a
        /// trigger box and the colours.
        /// </summary>
        public static ColorButton ColorButton(string name, Transform parent, float x, float y, float width, float height, TouchAgent agent = null)
        {
            GameObject go = Object(name, parent, x, y);
            ColorButton button = go.AddComponent<ColorButton>();
            button.myCollider = Box(go, width, height);
            button.myMesh = Sprite(go, name);
            button.myGameObject = go;
            button.normalColor = Color.white;
            button.selectedColor = new Color(0.89f, 0.89f, 0.89f, 1);
            button.touchAgent = agent;
            return button;
        }

        public static TextMesh TextMesh(string name, Transform parent, float x, float y, string text = "")
        {
            TextMesh mesh = Object<TextMesh>(name, parent, x, y);
            mesh.text = text;
            return mesh;
        }

        /// <summary>A UI object, with a RectTransform.</summary>
        public static GameObject Ui(string name, Transform parent)
        {
            GameObject go = new GameObject(name, typeof(RectTransform));
            if (parent != null)
                go.transform.SetParent(parent, false);
            return go;
        }

        public static Text Text(string name, Transform parent, string text = "")
        {
            Text t = Ui(name, parent).AddComponent<Text>();
            t.text = text;
            return t;
        }

        public static Button Button(string name, Transform parent, UnityAction onClick)
        {
            GameObject go = Ui(name, parent);
            go.AddComponent<Image>().sprite = Blank(name);
            Button button = go.AddComponent<Button>();
            button.onClick.AddListener(onClick);
            return button;
        }

        public static AudioSource Audio(GameObject go, AudioClip clip = null)
        {
            AudioSource source = go.AddComponent<AudioSource>();
            source.playOnAwake = false;
            source.clip = clip;
            return source;
        }

        public static UnityEngine.Sprite Blank(string name)
        {
            UnityEngine.Sprite sprite = UnityEngine.Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
            sprite.name = name;
            return sprite;
        }

        public static AudioClip Clip(string name, float length = 1)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.length = length;
            return clip;
        }

        public static AnimationClip Anim(string name, float length = 1)
        {
            AnimationClip clip = new AnimationClip();
            clip.name = name;
            clip.length = length;
            return clip;
        }
    }
}
