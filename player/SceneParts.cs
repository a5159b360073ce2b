using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

// Parts that the scene builders share, made as the scene files would hold them.
public static class SceneParts
{
    // The UI root: 180x320 canvas units at scale 4, its origin at the screen's centre.
    public static Transform BuildCanvas()
    {
        Transform canvas = new GameObject("Canvas").transform;
        canvas.localPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        canvas.localScale = new Vector3(4, 4, 1);
        return canvas;
    }

    // The curtain over the whole canvas: the cloth, the unit's picture and the play time.
    public static SceneChangeCurtain BuildCurtain(Transform canvas)
    {
        SceneChangeCurtain curtain = Child("Curtain", canvas, 0, 0).AddComponent<SceneChangeCurtain>();
        curtain.IMG_CURTAIN = BuildImage("ImgCurtain", curtain.transform, 0, 0);
        curtain.IMG_UNIT = BuildImage("ImgCurtainUnit", curtain.transform, 0, 20);
        curtain.BF_TIME = BuildLabel("BfCurtainTime", curtain.transform, 0, -20);
        return curtain;
    }

    // A string in the bitmap font at a local place: a Text with that font, and the BitmapFont that writes it.
    public static BitmapFont BuildLabel(string name, Transform parent, float x, float y, string text = "")
    {
        GameObject obj = Child(name, parent, x, y);
        Text label = obj.AddComponent<Text>();
        label.font = new Font();
        label.font.name = "BitmapFont";
        label.text = text;
        return obj.AddComponent<BitmapFont>();
    }

    // A button with its image; onClick stands for the scene's persistent listener (null for none).
    public static Button BuildButton(string name, Transform parent, float x, float y, UnityAction onClick)
    {
        GameObject obj = Child(name, parent, x, y);
        obj.AddComponent<Image>();
        Button button = obj.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    public static Image BuildImage(string name, Transform parent, float x, float y)
    {
        return Child(name, parent, x, y).AddComponent<Image>();
    }

    // The ring and its knob, hidden until a drag starts.
    public static PowerRing BuildPowerRing(string name, Transform parent)
    {
        PowerRing ring = Child(name, parent, 0, 0).AddComponent<PowerRing>();
        ring.IMG_RING = BuildImage("ImgRing", ring.transform, 0, 0);
        ring.IMG_KNOB = BuildImage("ImgKnob", ring.transform, 0, 0);
        ring.IMG_RING.sprite = new Sprite("power_ring");
        ring.IMG_KNOB.sprite = new Sprite("power_knob");
        ring.IMG_RING.gameObject.SetActive(false);
        ring.IMG_KNOB.gameObject.SetActive(false);
        return ring;
    }

    // An empty object under parent at a local place.
    public static GameObject Child(string name, Transform parent, float x, float y)
    {
        GameObject obj = new GameObject(name);
        obj.transform.SetParent(parent, false);
        obj.transform.localPosition = new Vector3(x, y, 0);
        return obj;
    }
}
