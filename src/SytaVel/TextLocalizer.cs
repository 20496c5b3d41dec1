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
        Text gUIText = base.GetComponent<Text> ();
		if (gUIText != null) {
             
            GetFontAndFontSize(out newFont,out newFontSize,gUIText.fontSize);

            if (tag!=Strings.UNTAGGED) {
                    
                    if (this.data == null)
                    {
                        gUIText.text = Localization.GetText (this.tag);
                    }
                    else
                    {
                        try
                        {   
                            gUIText.text = string.Format(Localization.GetText(tag), data);
                        }
                        catch (System.Exception)
                        {
                            Debug.Log("data doesnot match format");
                        }
                    }
					
             } 
            if (newFont != null)
            {
                gUIText.font = newFont;
            }
            if (newFontSize != -1)
            {
                gUIText.fontSize = Mathf.RoundToInt(newFontSize);
            }
		} else {
            
            TextMesh gUIText2 = base.GetComponent<TextMesh>();
			if (gUIText2 != null) {

                GetFontAndFontSize(out newFont, out newFontSize, gUIText2.characterSize);
                if (tag != Strings.UNTAGGED)
                {
                    if (this.data == null)
                    {
                        gUIText2.text = Localization.GetText(this.tag);
                    }
                    else
                    {
                        try
                        {
                            gUIText2.text = string.Format(Localization.GetText(tag), data);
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
                    gUIText2.font = newFont;
                    MeshRenderer gUIRenderer=GetComponent<MeshRenderer>();
                    gUIRenderer.material = gUIText2.font.material; ;
                }
                if (newFontSize != -1)
                {
                    gUIText2.characterSize = newFontSize;
                }
            }
		}
	}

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
    public void SetText(string value)
    {
        Text gUIText = base.GetComponent<Text>();
        if (gUIText != null)
        {
            gUIText.text = value;
        }else
        {
            
            TextMesh gUIText2 = base.GetComponent<TextMesh>();
            if (gUIText2 != null)
            {
                gUIText2.text = value;
            }
        }
    }


}
}
