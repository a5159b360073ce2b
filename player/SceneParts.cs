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
        curtain.IMG_CURTAIN = Child("ImgCurtain", curtain.transform, 0, 0).AddComponent<Image>();
        curtain.IMG_UNIT = Child("ImgCurtainUnit", curtain.transform, 0, 20).AddComponent<Image>();
        curtain.BF_TIME = BuildLabel(curtain.transform, "BfCurtainTime");
        curtain.BF_TIME.transform.localPosition = new Vector3(0, -20, 0);
        return curtain;
    }

    // A string in the bitmap font: a Text with that font, and the BitmapFont that writes it.
    public static BitmapFont BuildLabel(Transform parent, string name)
    {
        GameObject obj = Child(name, parent, 0, 0);
        Text text = obj.AddComponent<Text>();
        text.font = new Font();
        text.font.name = "BitmapFont";
        return obj.AddComponent<BitmapFont>();
    }

    // A button with its image; onClick stands for the scene's persistent listener (null for none).
    public static Button BuildButton(Transform parent, string name, UnityAction onClick)
    {
        GameObject obj = Child(name, parent, 0, 0);
        obj.AddComponent<Image>();
        Button button = obj.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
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
