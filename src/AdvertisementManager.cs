using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdvertisementManager : MonoBehaviour
{
    private Sprite sprite;

    public Image image;
    public GameObject parent;
    public RawImage miniIcon;
    public Text iconText;

    [System.NonSerialized]
    public bool inView;


    public static AdvertisementManager instance;

    private string url;
    private Texture2D adImage;

    [System.NonSerialized]
    public bool isShown;
 

    void Awake()
    {
        instance = this;
        inView = false;
        isShown = false;
    }

    // Use this for initialization
    IEnumerator Start()
    {
        
        string platform = "ios";
#if UNITY_ANDROID
        platform = "android";
#endif
         WWW reklam = new WWW(System.Uri.EscapeUriString("http://ads.example/?game=47&platform=" + platform));
        yield return reklam;
        Debug.Log(reklam.text);
        if (string.IsNullOrEmpty(reklam.error))
        {
            AdData data = null;
            try
            {
                data = JsonUtility.FromJson<AdData>(reklam.text);
            }
            catch (System.Exception)
            {

                yield break;
            }
            if (string.IsNullOrEmpty(data.yayinDurum) || data.yayinDurum.ToLower() == "false")
            {
                isShown = true;
                yield break;
            }

            if (!string.IsNullOrEmpty(data.banner))
            {
                WWW banner = new WWW(System.Uri.EscapeUriString("http://ads.example/upload/reklamlar/" + data.banner));

                yield return banner;
                if(string.IsNullOrEmpty(banner.error))
                {
                    if (banner.texture != null)
                        adImage = banner.texture;
                }
                
                if(!string.IsNullOrEmpty(data.url))
                {
                    url = data.url;
                    if (GameManager.instance.gameState != GameState.InGame)
                    {
                        ShowAd(adImage,url);
                    }
                }
                else
                {
                    isShown = true;
                }
                if (!string.IsNullOrEmpty(data.icon))
                {
                    WWW icon = new WWW(System.Uri.EscapeUriString("http://ads.example/upload/reklamlar/" + data.icon));
                    yield return icon;
                    if(string.IsNullOrEmpty(icon.error))
                    {
                        if(icon.texture != null)
                        {
                            miniIcon.texture = icon.texture;
                            miniIcon.GetComponent<Button>().onClick.AddListener(() => {
                                Application.OpenURL(url);
                            });
                            iconText.text = "Play " + data.yazi;
                            miniIcon.gameObject.SetActive(true);
                            miniIcon.transform.parent.gameObject.SetActive(true);
                            iconText.gameObject.SetActive(true);
                        }
                    }
                }
                else
                {
                    isShown = true;
                }
            }
            else
            {
                isShown = true;
            }
        }
        else
        {
            isShown = true;
        }
    }

    public void ShowAd()
    {
        ShowAd(adImage, url);
    }

    public void ShowAd(Texture2D picture,string url)
    {
        if (picture == null)
            return;


        isShown = true;
        sprite = Sprite.Create(picture, new Rect(0, 0, picture.width, picture.height), new Vector2(0.5f, 0.5f));
        image.sprite = sprite;


        inView = true;

        image.GetComponent<Button>().onClick.RemoveAllListeners();
        image.GetComponent<Button>().onClick.AddListener(() => {
            inView = false;
            parent.SetActive(false);
            Application.OpenURL(url);
        });


        parent.SetActive(true);

  


        double rate = image.sprite.rect.width / image.sprite.rect.height;
        float width = image.GetComponent<RectTransform>().rect.width;
        float height = image.GetComponent<RectTransform>().rect.height;

        double tempWidth = height * rate;

        if (tempWidth <= width)
        {
            ResizeRect((float)tempWidth, height);
        }
        else
        {
            double tempHeight = width / rate;
            ResizeRect(width, (float)tempHeight);
        }
    }


    void ResizeRect(float width,float height)
    {
        image.GetComponent<RectTransform>().sizeDelta = new Vector2(width, height);
    }
    public void CloseAd()
    {
        inView = false;
        parent.SetActive(false);
    }
}

[System.Serializable]
public class AdData
{
    public int id;
    public string url;
    public string banner;
    public string yayinDurum;
    public string icon;
    public string oyunadi;
    public string yazi;
}
