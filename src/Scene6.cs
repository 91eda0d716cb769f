/*
 * Runs a cake-decorating scene in stages. Once the shared GameManager part count reaches 13,
 * Update moves the grid away and, two seconds later, opens the colour panel. Each PanelChange call
 * then advances one stage: colouring, tower/window/door shape pickers, texturing, and the final
 * buttons. The Select methods record the user's 1-based choice and highlight its button, and
 * Update applies the choice to whatever sprite a mouse click ray hits. The tag of the hit object
 * decides which sprite array is used.
 */
using DG.Tweening.Core;
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Scene6 : MonoBehaviour
{
    public GameObject[] Panels;

    /// <summary>
    /// Sprites for the colour stage, indexed by the chosen colour minus one and picked by tag: RBC
    /// and RSC for the matching tags, TBC for "PBC" and TSC for "PSC".
    /// </summary>
    public Sprite[] RBC;
    public Sprite[] RSC;
    public Sprite[] TBC;
    public Sprite[] TSC;

    [Tooltip ("Tower all child container")]
    public GameObject TowerSet;
    public Sprite[] TowerShapes;
    [Tooltip ("Window all child container")]
    public GameObject WindowSet;
    public Sprite[] WindowShapes;
    [Tooltip ("Door ")]
    public GameObject Door;
    public Sprite[] DoorShapes;

    [Tooltip ("Texture ")]
    public GameObject textures;
    /// <summary>
    /// Texture sprites for the texture stage, indexed by textureColor minus one; each array matches
    /// one of the four tags in the same order as the colour arrays.
    /// </summary>
    public Sprite[] TRBC;
    public Sprite[] TRSC;
    public Sprite[] TPBC;
    public Sprite[] TPSC;

    public GameObject[] ColorBtn;
    public GameObject[] TowerBtn;
    public GameObject[] WindowBtn;
    public GameObject[] DoorBtn;
    public GameObject[] TextureBtn;

    /// <summary>
    /// Set by ColorPanelOf and cleared at stages 2 and 5 of PanelChange; while true, clicks repaint
    /// cake parts with the selected colour.
    /// </summary>
    bool CakeColorTime;
    /// <summary>
    /// 1-based colour choice from ColorSelect; 0 means nothing chosen yet and blocks painting.
    /// </summary>
    int color;
    /// <summary>
    /// Number of PanelChange calls so far; values 2, 4, 5 and 6 trigger stage changes.
    /// </summary>
    int countPanels;
    bool towertime;
    /// <summary>
    /// 1-based texture choice; 0 means none, as with color.
    /// </summary>
    int textureColor;
    bool textureColorTime;

    void Start()
    {

        color = 0;
        CakeColorTime = false;
        Panels[0].SetActive(false);
        SoundManager.PlayMusic("CastleCake2");
    }

    void Update()
    {
		// The count is set to 14 straight away so the tweens and the Invoke run only once and not
		// every frame.
		if (GameManager.Instance.CakePartsCount == 13) {
			GameObject.Find ("GridM").transform.DOLocalMove (new Vector3 (13f, 0.63f, 0f), 1f);
			GameObject.Find ("indicator").transform.DOLocalMove (new Vector3 (3.96f, -2f, 0f), 1f);
			Invoke ("ColorPanelOf", 2f);
			GameManager.Instance.CakePartsCount = 14;
		}
        if (CakeColorTime == true)
        {
            // A click is only handled on mouse-button release and only after a colour was chosen,
            // because color - 1 would be -1 for the default value.
            if (color != 0 && Input.GetMouseButtonUp(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;

                if (Physics.Raycast(ray, out hit, 100f))
                {
                    Debug.Log(hit.transform.name);

                    // The checks are separate ifs, not else-ifs, but a transform has one tag, so
                    // at most one branch runs. Example: with color 3, a "RBC" hit gets RBC[2].
                    if (hit.transform.tag == "RBC")
                    {
                        hit.transform.gameObject.GetComponent<SpriteRenderer>().sprite = RBC[color - 1];
                    }
                    if (hit.transform.tag == "RSC")
                    {
                        hit.transform.gameObject.GetComponent<SpriteRenderer>().sprite = RSC[color - 1];
                    }
                    if (hit.transform.tag == "PBC")
                    {


                        hit.transform.gameObject.GetComponent<SpriteRenderer>().sprite = TBC[color - 1];
                    }
                    if (hit.transform.tag == "PSC")
                    {



                        hit.transform.gameObject.GetComponent<SpriteRenderer>().sprite = TSC[color - 1];
                    }


                }




            }
        }

        if (textureColorTime == true)
        {
            if (textureColor != 0 && Input.GetMouseButtonUp(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 100f))
                {
                    Debug.Log(hit.transform.tag);

                    if (hit.transform.tag == "RBC")
                    {

                        hit.transform.gameObject.GetComponent<SpriteRenderer>().sprite = TRBC[textureColor - 1];

                        // The tint is reset to opaque white so the texture sprite is drawn with
                        // its own colours.
                        hit.transform.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
                    }
                    if (hit.transform.tag == "RSC")
                    {



                        hit.transform.gameObject.GetComponent<SpriteRenderer>().sprite = TRSC[textureColor - 1];
                        hit.transform.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
                    }
                    if (hit.transform.tag == "PBC")
                    {



                        hit.transform.gameObject.GetComponent<SpriteRenderer>().sprite = TPBC[textureColor - 1];
                        hit.transform.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
                    }
                    if (hit.transform.tag == "PSC")
                    {

                        hit.transform.gameObject.GetComponent<SpriteRenderer>().sprite = TPSC[textureColor - 1];
                        hit.transform.gameObject.GetComponent<SpriteRenderer>().color = new Color(1f,1f,1f,1f);
                    }


                }
            }
        }
    }

    void ColorPanelOf()
    {
		Panels [0].SetActive (true);
        CakeColorTime = true;
    }

    public void ColorSelect(int value)
    {

        color = value;
        SoundManager.PlaySfx ("Click5");
        for (int i = 0; i < ColorBtn.Length; i++)
        {
            // Every button's Image is switched off first, so only the chosen one stays
            // highlighted. value is 1-based; value 1 lights ColorBtn[0].
            ColorBtn[i].GetComponent<Image>().enabled = false;
        }

        ColorBtn[value - 1].GetComponent<Image>().enabled = true;
    }

    void PanelChange()
    {
        // All panels are hidden, then the panel at the current count is shown before the count
        // increments. The first call shows Panels[0] and leaves countPanels at 1. On the sixth
        // call the count is 5, so no panel is shown.
        for (int i = 0; i < Panels.Length; i++)
        {
            Panels[i].SetActive(false);
        }

        if (countPanels < 5)
        {
            Panels[countPanels].SetActive(true);
        }

        countPanels++;
        Debug.Log(countPanels);
        if (countPanels == 2)
        {
            // After the second call, painting stops and the physics and interaction components are
            // stripped from every CakeSet child, so the cake parts can no longer be moved.
            CakeColorTime = false;
            for (int i = 0; i < GameObject.Find("CakeSet").transform.childCount; i++)
            {
                Destroy(GameObject.Find("CakeSet").transform.GetChild(i).gameObject.GetComponent<BoxCollider>());
                Destroy(GameObject.Find("CakeSet").transform.GetChild(i).gameObject.GetComponent<Rigidbody>());
                Destroy(GameObject.Find("CakeSet").transform.GetChild(i).gameObject.GetComponent<InterectScript>());
            }
        }

        if (countPanels ==4)
        {
            // Each texture child gets a BoxCollider so the raycasts in Update can hit it; children
            // named Texture1 and Texture2 also get a fixed collider size.
            for (int i = 0; i < textures.transform.childCount; i++)
            {
                textures.transform.GetChild(i).gameObject.AddComponent<BoxCollider>();
                if(textures.transform.GetChild(i).gameObject.name == "Texture1")
                {

                    textures.transform.GetChild(i).gameObject.GetComponent<BoxCollider>().size =new Vector3 ( 0.52f,1.78f,2.32f);
                }

                if (textures.transform.GetChild(i).gameObject.name == "Texture2")
                {

                    textures.transform.GetChild(i).gameObject.GetComponent<BoxCollider>().size = new Vector3(0.52f, 1.78f, 2.32f);
                }

            }
        }
        if (countPanels == 5)
        {
            CakeColorTime = false;
            // Stage 5 hands clicks over from colouring to texturing.
            textureColorTime = true;
        }
        if (countPanels == 6)
        {
            textureColorTime = false;

            // The Home, Rate and Replay objects slide in with delays of 1, 1.5 and 2 seconds so
            // they arrive one after another, while the indicator moves off.
            GameObject.Find("Home").transform.DOLocalMove(new Vector3(3.8f,1.97f,0f), 1f).SetDelay(1f);
            GameObject.Find("Rate").transform.DOLocalMove(new Vector3(3.8f,0.61f,0f), 1f).SetDelay(1.5f);
            GameObject.Find("Replay").transform.DOLocalMove(new Vector3(3.8f, -0.74f, 0f), 1f).SetDelay(2f);
            GameObject.Find("indicator").transform.DOLocalMove(new Vector3(13.8f,0.61f,0f), 1f);
            SoundManager.PlaySfx ("FinalSound", .5f);

			//Show Final ad
			AdsHandler.Instance.ShowUnityAd();
        }

        SoundManager.PlaySfx ("Click5");
    }

    public void TowerSelect(int value)
    {
        for (int i = 0; i < TowerSet.transform.childCount; i++)
        {
            // Each tower is collapsed to zero scale before its sprite changes, then grows back
            // with an OutBack ease that overshoots slightly. Shape 9 (TowerShapes[8]) grows to
            // full size; every other shape grows to half size.
            TowerSet.transform.GetChild(i).gameObject.transform.localScale = new Vector3(0f,0f,0f);
            TowerSet.transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>().sprite = TowerShapes[value - 1];
            if (value == 9)
            {
                TowerSet.transform.GetChild(i).gameObject.transform.DOScale(1f, .5f).SetEase(Ease.OutBack);
            }
            else
            {
                TowerSet.transform.GetChild(i).gameObject.transform.DOScale(.5f, .5f).SetEase(Ease.OutBack);
            }
        }
        SoundManager.PlaySfx ("Click5");

        for (int i = 0; i < TowerBtn.Length; i++)
        {
            TowerBtn[i].GetComponent<Image>().enabled = false;
        }

        TowerBtn[value - 1].GetComponent<Image>().enabled = true;
    }
    public void WindowSelect(int value)
    {
        for (int i = 0; i < WindowSet.transform.childCount; i++)
        {
            WindowSet.transform.GetChild(i).gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
            WindowSet.transform.GetChild(i).gameObject.GetComponent<SpriteRenderer>().sprite = WindowShapes[value - 1];
            // Children at index 20 and above grow to full size; the first twenty windows grow to
            // half size.
            if (i>19)
            {
                WindowSet.transform.GetChild(i).gameObject.transform.DOScale(1f, .5f).SetEase(Ease.OutBack);
            }
            else
            {
                WindowSet.transform.GetChild(i).gameObject.transform.DOScale(.5f, .5f).SetEase(Ease.OutBack);
            }
        }
        SoundManager.PlaySfx ("Click5");

        for (int i = 0; i < WindowBtn.Length; i++)
        {
            WindowBtn[i].GetComponent<Image>().enabled = false;
        }

        WindowBtn[value - 1].GetComponent<Image>().enabled = true;
    }

    public void DoorSelect(int value)
    {

        // The single door uses the same collapse-and-grow animation as the towers, always ending
        // at full scale.
        Door.transform.localScale = new Vector3(0f, 0f, 0f);
        Door.GetComponent<SpriteRenderer>().sprite = DoorShapes[value - 1];
        Door.transform.DOScale(1f, .5f).SetEase(Ease.OutBack);

        SoundManager.PlaySfx ("Click5");

        for (int i = 0; i < DoorBtn.Length; i++)
        {
            DoorBtn[i].GetComponent<Image>().enabled = false;
        }

        DoorBtn[value - 1].GetComponent<Image>().enabled = true;
    }

    public void TextureSelection (int value)
    {

        // Only records the choice; Update applies it on the next click while textureColorTime is
        // true.
        textureColor = value;
        SoundManager.PlaySfx ("Click5");
        for (int i = 0; i < TextureBtn.Length; i++)
        {
            TextureBtn[i].GetComponent<Image>().enabled = false;
        }

        TextureBtn[value - 1].GetComponent<Image>().enabled = true;
    }


    void HomeB()
    {
        SoundManager.PlaySfx ("Click1");
        // Loads build index 0; ReplayB loads index 1.
        SceneManager.LoadScene(0);
    }

    void RateB()
    {
        SoundManager.PlaySfx ("Click1");
        Application.OpenURL("");
    }

    void ReplayB()
    {
        SoundManager.PlaySfx ("Click1");
        SceneManager.LoadScene(1);
    }

}
