/*
 * Drives the skin selection screen. Left and right input step GManager.instance.skin within 0–3,
 * and Update notices the change and swaps the preview model and its name and description texts.
 * moto holds the equipped skin: koushin commits the previewed skin and modosu puts the equipped
 * one back.
 */
using TMPro;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class SkinPreview : MonoBehaviour {

    int skinNum;
    int moto;

    [SerializeField]
    TextMeshProUGUI skinName;
    [SerializeField]
    TextMeshProUGUI skinExp;
    [SerializeField]
    TextMeshProUGUI Equ;
    [SerializeField]
    string[] Name;
    [SerializeField]
    string[] Exp;
    [SerializeField]
    GameObject[] Skin;

    void Start () {

        moto = GManager.instance.skin;
        skinNum = GManager.instance.skin;
        Instantiate(Skin[skinNum], transform);
        skinExp.text = Exp[GManager.instance.skin];
        skinName.text = Name[GManager.instance.skin];
    }

    void Update () {

        if (skinNum != GManager.instance.skin) {

            skinNum = GManager.instance.skin;
            Instantiate(Skin[skinNum], transform);
            // Destroy takes effect at the end of the frame, so GetChild(0) is still the old model
            // while the new instance, added as the last child, stays.
            Destroy(transform.GetChild(0).gameObject);
            skinExp.text = Exp[GManager.instance.skin];
            skinName.text = Name[GManager.instance.skin];
        }

        // The label tells whether the previewed skin matches the one held in moto.
        if (skinNum == moto) {

            Equ.text = "装備済み";
        } else {

            Equ.text = "装備";
        }

        if (Input.GetKeyDown(KeyCode.LeftArrow) || CrossPlatformInputManager.GetButtonDown("forward")) {

            input(false);
        }

        if(Input.GetKeyDown(KeyCode.RightArrow) || CrossPlatformInputManager.GetButtonDown("Fire1")) {

            input(true);
        }


    }
    
    public void modosu() {

        GManager.instance.skin = moto;
    }

    public void koushin() {

        moto = skinNum;
    }
    
    public void input(bool Plus) {

        if (Plus) {

            // Right stops at 3 and left stops at 0, so with four entries each in Skin, Name and
            // Exp every index is valid.
            if (GManager.instance.skin == 3) {

                GManager.instance.skin = 3; 

            } else {

                GManager.instance.skin++;
            }

        } else {

            GManager.instance.skin--;

            if (GManager.instance.skin == -1) {

                GManager.instance.skin = 0;
            } 
        }
    }
}
