/*
 * Fills a UI Text, or otherwise a TextMesh, on the same object with the localized string for its
 * tag, optionally formatted with data. It also applies a per-language font and size, taken from
 * the options entry matching the current table's postfix. Without a match it uses the table's
 * default font and leaves the size alone. A refresh runs on enable, on each language change and
 * when Tag is set.
 */
using UnityEngine;
using UnityEngine.UI;
namespace SytaVel{
public class TextLocalizer : Localizer
{
	[SerializeField] Strings tag;
    public string[] data;
    public FontOptions[] options;

	public Strings Tag {
		get { return tag; }
		// Setting the tag redraws at once; SetTagInEditor below stores the tag without redrawing
		// and is refused in play mode.
		set {
			tag = value;
			RefreshContent ();
		}
	}

	public void SetTagInEditor (Strings tag)
	{
		if (Application.isPlaying)
			throw new UnityException ("<SetTagInEditor> method is only for editor uses. Use <Tag> property instead.");
		this.tag = tag;
	}

	public  override void RefreshContent ()
	{
        Font newFont = null;
        float newFontSize = -1f;
        Text uiText = GetComponent<Text> ();
		if (uiText != null) {
             
            GetFontAndFontSize(out newFont,out newFontSize,uiText.fontSize);

            // UNTAGGED leaves the text unchanged, but the font and size are still applied.
            if (tag!=Strings.UNTAGGED) {
                    
                    // With data, the localized string is a format pattern, so "Score {0}" with
                    // data {"12"} gives "Score 12"; if formatting throws, the text keeps its old
                    // value.
                    if (this.data == null)
                    {
                        uiText.text = Localization.GetText (this.tag);
                    }
                    else
                    {
                        try
                        {   
                            uiText.text = string.Format(Localization.GetText(tag), data);
                        }
                        catch (System.Exception)
                        {
                            Debug.Log("data doesnot match format");
                        }
                    }
					
             } 
            if (newFont != null)
            {
                uiText.font = newFont;
            }
            // -1 marks that there is no size override; for Text the size is rounded to a whole
            // number.
            if (newFontSize != -1)
            {
                uiText.fontSize = Mathf.RoundToInt(newFontSize);
            }
		} else {
            
            TextMesh textMesh = GetComponent<TextMesh>();
			if (textMesh != null) {

                GetFontAndFontSize(out newFont, out newFontSize, textMesh.characterSize);
                if (tag != Strings.UNTAGGED)
                {
                    if (this.data == null)
                    {
                        textMesh.text = Localization.GetText(this.tag);
                    }
                    else
                    {
                        try
                        {
                            textMesh.text = string.Format(Localization.GetText(tag), data);
                        }
                        catch (System.Exception)
                        {
                            if (Debug.isDebugBuild)
                                Debug.Log(name + " data doesnot match format", this);
                        }
                    }
                }
                if (newFont != null)
                {
                    textMesh.font = newFont;
                    MeshRenderer meshRenderer=GetComponent<MeshRenderer>();
                    // The renderer's material is swapped to the new font's material so the mesh
                    // draws with that font's glyph texture; this needs a MeshRenderer on the
                    // object.
                    meshRenderer.material = textMesh.font.material;
                }
                if (newFontSize != -1)
                {
                    // For TextMesh the option size goes to characterSize, which is a scale, not a
                    // point size.
                    textMesh.characterSize = newFontSize;
                }
            }
		}
	}

    /// <summary>
    /// options must not be null; the first entry whose language matches wins.
    /// </summary>
    private void GetFontAndFontSize(out Font myFont,out float myFontSize,float currentFontSize)
    {
        string languagePostfix=Localization.Instance.CurrentStringTable.languagePostfix.ToLower();
        for(int i=0;i<options.Length;i++)
        {
            if(options[i].language.ToLower()==languagePostfix)
            {
                myFont = options[i].font;
                myFontSize = options[i].fontSize;
                return;
            }
        }

        myFont = Localization.Instance.CurrentStringTable.defaultFont;
        myFontSize = -1;
    }
    /// <summary>
    /// Writes the value directly and bypasses the tag; the next refresh replaces it unless the tag
    /// is UNTAGGED.
    /// </summary>
    public void SetText(string value)
    {
        Text uiText = GetComponent<Text>();
        if (uiText != null)
        {
            uiText.text = value;
        }else
        {
            
            TextMesh textMesh = GetComponent<TextMesh>();
            if (textMesh != null)
            {
                textMesh.text = value;
            }
        }
    }


}
}
