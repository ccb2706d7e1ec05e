/*
 * Shows one icon, picked at random from the icons the server has switched on, and opens that
 * icon's link when it is pressed. Start subscribes to the static Server events. When data arrives,
 * loadIcons copies the URL of each enabled icon from the server parameters into iconList and
 * gathers those entries in finalIconList. showRandomIcon then picks one entry, puts its sprite on
 * iconSprite, stores its link and activates the sprite. randomIconPress opens the stored link,
 * hides the sprite and picks again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class RotatingIconScript : MonoBehaviour
{

    /// <summary>
    /// Matched to the server keys by position: entry 0 uses Is_icon1_on and IconUrl_1, and so on up
    /// to entry 5 with the 6 keys. An enabled flag whose entry is missing throws on the index.
    /// </summary>
    public List<IconLink> iconList = new List<IconLink>();
    /// <summary>
    /// Holds the enabled entries in iconList order; the random draw indexes into this list.
    /// </summary>
    List<IconLink> finalIconList = new List<IconLink>();
    public GameObject iconSprite;

    /// <summary>
    /// Set by showRandomIcon and opened by randomIconPress; it stays null until an icon has been
    /// shown.
    /// </summary>
    string linkToOpen;

	// Use this for initialization
	void Start ()
    {
        // Static events; both handlers are removed in OnDisable.
        Server.OnDataRecived += new Server.DataRecived(Server_OnDataRecived);
        Server.OnDataFailedToRecive += new Server.DataReciveFailed(Server_OnDataFailedToRecive);
    }

    void Server_OnDataFailedToRecive()
    {
        Debug.Log("Rotating Icons are not loading");
    }

    void Server_OnDataRecived()
    {
        // loadIcons has to run first, because showRandomIcon returns early while finalIconList is
        // empty.
        loadIcons();
        showRandomIcon();
    }
	// Update is called once per frame
	void Update ()
    {

	}

    /// <summary>
    /// Each flag is read as a string and parsed by Convert.ToBoolean. That accepts "true" or
    /// "false" in any letter case and throws a FormatException on any other text.
    /// </summary>
    void loadIcons()
    {
        Debug.Log("Rotating Icon: Server return");

        // Load icon 1 on/off

        if (Convert.ToBoolean(Server.instance.ServerObject["parameters"]["Is_icon1_on"].ToString()))
        {

            // create the icon link
            iconList[0].link = Server.instance.ServerObject["parameters"]["IconUrl_1"].ToString();
            // The URL is written onto the IconLink object stored in iconList, and finalIconList
            // holds those same objects. This is why IndexOf in showRandomIcon can map a drawn
            // entry back to its key number.
            finalIconList.Add(iconList[0]);
            Debug.Log("Rotating Icon: Loading Icon");
        }

        // icon 2
        if (Convert.ToBoolean(Server.instance.ServerObject["parameters"]["Is_icon2_on"].ToString()))
        {

            // create the icon link
            iconList[1].link = Server.instance.ServerObject["parameters"]["IconUrl_2"].ToString();
            finalIconList.Add(iconList[1]);
            Debug.Log("Rotating Icon: Loading Icon");
        }

        // icon 3
        if (Convert.ToBoolean(Server.instance.ServerObject["parameters"]["Is_icon3_on"].ToString()))
        {

            // create the icon link
            iconList[2].link = Server.instance.ServerObject["parameters"]["IconUrl_3"].ToString();
            finalIconList.Add(iconList[2]);
            Debug.Log("Rotating Icon: Loading Icon");
        }

        // icon 4
        if (Convert.ToBoolean(Server.instance.ServerObject["parameters"]["Is_icon4_on"].ToString()))
        {

            // create the icon link
            iconList[3].link = Server.instance.ServerObject["parameters"]["IconUrl_4"].ToString();
            finalIconList.Add(iconList[3]);
            Debug.Log("Rotating Icon: Loading Icon");
        }

        // icon 5
        if (Convert.ToBoolean(Server.instance.ServerObject["parameters"]["Is_icon5_on"].ToString()))
        {

            // create the icon link
            iconList[4].link = Server.instance.ServerObject["parameters"]["IconUrl_5"].ToString();
            finalIconList.Add(iconList[4]);
            Debug.Log("Rotating Icon: Loading Icon");
        }

        // icon 6
        if (Convert.ToBoolean(Server.instance.ServerObject["parameters"]["Is_icon6_on"].ToString()))
        {

            // create the icon link
            iconList[5].link = Server.instance.ServerObject["parameters"]["IconUrl_6"].ToString();
            finalIconList.Add(iconList[5]);
            Debug.Log("Rotating Icon: Loading Icon");
        }

        Debug.Log("In Load Icon");

    }

    //=======================================
    public void showRandomIcon()
    {
        // Presses or calls made before the server answers do nothing.
        if (!Server.instance.HasServerData)
        {
            return;
        }
        Debug.Log("ShowRandomIcon(), server has not return");

        // With no enabled icons, nothing is shown. This also ends the recursive redraw below.
        if (finalIconList.Count == 0)
        {
            return;
        }

        Debug.Log("ShowRandomIcon(), server has not return");
        if (Convert.ToBoolean(Server.instance.ServerObject["parameters"]["Is_icon6_on"].ToString()) ||
            Convert.ToBoolean(Server.instance.ServerObject["parameters"]["Is_icon5_on"].ToString()) ||
            Convert.ToBoolean(Server.instance.ServerObject["parameters"]["Is_icon4_on"].ToString()) ||
            Convert.ToBoolean(Server.instance.ServerObject["parameters"]["Is_icon3_on"].ToString()) ||
            Convert.ToBoolean(Server.instance.ServerObject["parameters"]["Is_icon2_on"].ToString()) ||
            Convert.ToBoolean(Server.instance.ServerObject["parameters"]["Is_icon1_on"].ToString()))
        {

            int randomNumberForIcon;
            // Which icon are we going to show

                randomNumberForIcon = UnityEngine.Random.Range(0, finalIconList.Count);

            // The draw is an index into finalIconList; the server keys are numbered 1 to 6 by the
            // icon's place in iconList. A false flag redraws recursively.
            if (Convert.ToBoolean(Server.instance.ServerObject["parameters"]["Is_icon" + (iconList.IndexOf(finalIconList[randomNumberForIcon]) + 1) + "_on"].ToString()))
                {

                    // The entry's texture field holds a Sprite and is assigned to the renderer
                    // directly.
                    iconSprite.GetComponent<SpriteRenderer>().sprite = finalIconList[randomNumberForIcon].texture;
                    linkToOpen = finalIconList[randomNumberForIcon].link;
                    iconSprite.gameObject.SetActive(true);
                Debug.Log("Rotating Icon: showRandomIcon() : Icon is Active");
            }
                else
                {
                    showRandomIcon();
                }
            }
        }
    

    public void randomIconPress()
    {
        // The link is opened before the next draw replaces linkToOpen. The new draw can pick the
        // same icon again.
        Application.OpenURL(linkToOpen);
        iconSprite.gameObject.SetActive(false);
        showRandomIcon();
    }

    void OnDisable()
    {
        // Removing works with new delegate instances because delegates compare equal when their
        // target and method match.
        Server.OnDataRecived -= new Server.DataRecived(Server_OnDataRecived);   
        Server.OnDataFailedToRecive -= new Server.DataReciveFailed(Server_OnDataFailedToRecive);
    }
}
