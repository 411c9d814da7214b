/*
 * Downloads the image at url when the object starts. Once the request finishes, it shows the image
 * on img as a sprite covering the whole texture.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class AvatarLoadingTest : MonoBehaviour
{
    public Image img;
    public string url = "http://images.earthcam.com/ec_metros/ourcams/fridays.jpg";
        IEnumerator Start()
        {
    	using WWW www = new WWW(url);
    	yield return www;
    	img.sprite=Sprite.Create(www.texture, new Rect(0,0,www.texture.width,www.texture.height),new Vector2());
    
        }
       
    }
