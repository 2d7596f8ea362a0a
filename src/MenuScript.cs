/*
 * Runs the title screen as an immediate-mode GUI. On each OnGUI call it draws the main menu, the
 * settings panel or the store, chosen by the sets and shop flags, and sizes everything from the
 * shorter screen side through Perc. Persistent state lives partly here (coins) and partly on the
 * ControllerScript of the object tagged Controller. Load pulls saved values into both at Start,
 * and Save writes them back after a language switch or a purchase.
 */
using UnityEngine;

public class MenuScript : MonoBehaviour {

    /// <summary>
    /// Skins swapped during OnGUI: main for menu text and buttons, shopg for store item buttons and
    /// price labels, boxes for the store's back button.
    /// </summary>
    public GUISkin main;
    public GUISkin shopg;
    public GUISkin boxes;

    public int coins;
    /// <summary>
    /// Selected store item. A value of 1, 2 or 3 opens that item's detail panel, and any other
    /// value, including the initial 0, shows none. Leaving the store does not reset it, so the last
    /// panel reappears on return.
    /// </summary>
    public int shopint;
    public Texture2D back;

    public Texture2D up1;
    public Texture2D up2;
    public Texture2D up3;

    public Texture2D coinst;

    public Texture2D backt;
    public Texture2D frame;
    public Texture2D shopt;


    /// <summary>
    /// Settings show when sets is true and the store when shop is true. The main menu shows only
    /// when both are false, and the GUI sets either flag only from main-menu buttons.
    /// </summary>
    public bool sets = false;
    public bool shop = false;

    public GameObject controller;

    /// <summary>
    /// Converts a percentage of the shorter screen side to pixels, so layouts keep their
    /// proportions in portrait and landscape. Example: at 1920x1080 the shorter side is 1080, so
    /// Perc(6) = 1080 / 100 * 6 = 64.8, which OnGUI floors to a 64-point font.
    /// </summary>
    public static float Perc (float rate){
        float shorterSide = (Screen.height<=Screen.width)?Screen.height:Screen.width;
        return shorterSide/100f*rate;
    }

	// Use this for initialization
	void Start () {
        // Saved values must be in place before OnGUI reads coins and the controller's settings.
        Load();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Writes the coin balance and four controller settings under fixed keys that Load reads back.
    /// Needs an object tagged Controller with a ControllerScript, because a null result from
    /// FindGameObjectWithTag makes the GetComponent call throw.
    /// </summary>
    void Save()
    {
        PlayerPrefs.SetInt("money", coins);
        controller = GameObject.FindGameObjectWithTag("Controller");
        PlayerPrefs.SetInt("speed", controller.GetComponent<ControllerScript>().speed);
        PlayerPrefs.SetFloat("bike", controller.GetComponent<ControllerScript>().biketimer);
        PlayerPrefs.SetFloat("sound", controller.GetComponent<ControllerScript>().musiclevel);
        PlayerPrefs.SetInt("lang", controller.GetComponent<ControllerScript>().russian);
    }

    /// <summary>
    /// Each read passes the current value as its default, so a key that was never saved leaves the
    /// field unchanged.
    /// </summary>
    void Load()
    {
        coins	= PlayerPrefs.GetInt("money", this.coins);
        controller = GameObject.FindGameObjectWithTag("Controller");
        controller.GetComponent<ControllerScript>().speed = PlayerPrefs.GetInt("speed", controller.GetComponent<ControllerScript>().speed);
        // A speed of 0 becomes 190, and biketimer gets the same treatment below with 300;
        // musiclevel and russian keep 0 as a real value.
        if (controller.GetComponent<ControllerScript>().speed == 0) controller.GetComponent<ControllerScript>().speed = 190;

        controller.GetComponent<ControllerScript>().biketimer = PlayerPrefs.GetFloat("bike", controller.GetComponent<ControllerScript>().biketimer);
        if (controller.GetComponent<ControllerScript>().biketimer == 0) controller.GetComponent<ControllerScript>().biketimer = 300f;

        controller.GetComponent<ControllerScript>().musiclevel = PlayerPrefs.GetFloat("sound", controller.GetComponent<ControllerScript>().musiclevel);
        controller.GetComponent<ControllerScript>().russian = PlayerPrefs.GetInt("lang", controller.GetComponent<ControllerScript>().russian);
    }

    void OnGUI(){

        // Recomputed on every call, so font sizes follow resolution or orientation changes.
        main.label.fontSize = Mathf.FloorToInt(Perc (6f));
        main.button.fontSize = Mathf.FloorToInt(Perc (6f));
        shopg.label.fontSize = Mathf.FloorToInt(Perc(6f));
        shopg.button.fontSize = Mathf.FloorToInt(Perc(6f));

        // The null check guards only the volume sync. The menu branches below read the controller
        // directly, so they need it to be present.
        controller = GameObject.FindGameObjectWithTag("Controller");
        if (controller != null)
        {
            // The menu's own AudioSource follows the controller's music level, so slider moves in
            // settings are heard at once.
            this.gameObject.GetComponent<AudioSource>().volume = controller.GetComponent<ControllerScript>().musiclevel;
        }

        // Reset on each call because the store branch leaves shopg or boxes assigned.
        GUI.skin = main;

        if (!sets && !shop)
        {
            // russian == 0 selects English labels and any other value selects the alternate set,
            // with identical button positions in both branches.
            if (controller.GetComponent<ControllerScript>().russian == 0)
            {
                // Buttons stack at the right edge, 27% in and 20% wide. Their tops sit 56, 43, 30
                // and 17% above the bottom with 10% height, which leaves a 3% gap between
                // neighbours. LoadLevel(1) loads build index 1.
                if (GUI.Button(new Rect(Screen.width - Perc(27), Screen.height - Perc(56), Perc(20), Perc(10)), "Start"))
                {
                    Application.LoadLevel(1);
                }
                if (GUI.Button(new Rect(Screen.width - Perc(27), Screen.height - Perc(43), Perc(20), Perc(10)), "Store"))
                {
                    shop = true;
                }
                if (GUI.Button(new Rect(Screen.width - Perc(27), Screen.height - Perc(30), Perc(20), Perc(10)), "Settings"))
                {
                    sets = true;
                }
                if (GUI.Button(new Rect(Screen.width - Perc(27), Screen.height - Perc(17), Perc(20), Perc(10)), "Quit"))
                {
                    Application.Quit();
                }
            }
            else {
                if (GUI.Button(new Rect(Screen.width - Perc(27), Screen.height - Perc(56), Perc(20), Perc(10)), "Начать"))
                {
                    Application.LoadLevel(1);
                }
                if (GUI.Button(new Rect(Screen.width - Perc(27), Screen.height - Perc(43), Perc(20), Perc(10)), "Магазин"))
                {
                    shop = true;
                }
                if (GUI.Button(new Rect(Screen.width - Perc(27), Screen.height - Perc(30), Perc(20), Perc(10)), "Настройки"))
                {
                    sets = true;
                }
                if (GUI.Button(new Rect(Screen.width - Perc(27), Screen.height - Perc(17), Perc(20), Perc(10)), "Выход"))
                {
                    Application.Quit();
                }
            }
        }

        if (sets)
        {
            GUI.Box(new Rect(Screen.width / 2 - Perc(25), Screen.height / 2 - Perc(25), Perc(50), Perc(50)), string.Empty);

            // The alignment belongs to the shared main skin, so it is restored to UpperLeft right
            // after the heading.
            main.label.alignment = TextAnchor.UpperCenter;

            if (controller.GetComponent<ControllerScript>().russian == 0)
            {
                GUI.Label(new Rect(Screen.width / 2 - Perc(25), Screen.height / 2 - Perc(17), Perc(50), Perc(7)), "Sound");
            }
            else {
                GUI.Label(new Rect(Screen.width / 2 - Perc(25), Screen.height / 2 - Perc(17), Perc(50), Perc(7)), "Звук");
            }
            main.label.alignment = TextAnchor.UpperLeft;

            // The slider writes straight into musiclevel, limited to 0..0.8. The value reaches
            // PlayerPrefs only when Save next runs.
            controller.GetComponent<ControllerScript>().musiclevel = GUI.HorizontalSlider(new Rect(Screen.width / 2 - Perc (20), Screen.height/2 - Perc (10), Perc (40), Perc (10)), controller.GetComponent<ControllerScript>().musiclevel, 0, 0.8f);

            if (controller.GetComponent<ControllerScript>().russian == 0)
            {
                // Each branch offers the other language. A click flips russian between 0 and 1 and
                // saves at once.
                if (GUI.Button(new Rect(Screen.width / 2 - Perc(10), Screen.height / 2 - Perc(5), Perc(20), Perc(10)), "Русский"))
                {
                    controller.GetComponent<ControllerScript>().russian = 1;
                    Save();
                }
            }
            else
            {
                if (GUI.Button(new Rect(Screen.width / 2 - Perc(10), Screen.height / 2 - Perc(5), Perc(20), Perc(10)), "English"))
                {
                    controller.GetComponent<ControllerScript>().russian = 0;
                    Save();
                }
            }


            if (controller.GetComponent<ControllerScript>().russian == 0)
            {
                if (GUI.Button(new Rect(Screen.width / 2 - Perc(10), Screen.height / 2 + Perc(9), Perc(20), Perc(10)), "Back"))
                {
                    sets = false;
                }
            }
            else
            {
                if (GUI.Button(new Rect(Screen.width / 2 - Perc(10), Screen.height / 2 + Perc(9), Perc(20), Perc(10)), "Назад"))
                {
                    sets = false;
                }
            }
        }


        if (shop)
        {
            GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), backt);
            GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), shopt);

            main.label.alignment = TextAnchor.UpperCenter;
            GUI.DrawTexture(new Rect(Screen.width / 2 - Perc(5), 15, Perc(10), Perc(10)), coinst);
            // Concatenating with an empty string turns the integer balance into label text.
            GUI.Label(new Rect(0, 15 + Perc(8), Screen.width, Perc(7)), "" + coins);
            main.label.alignment = TextAnchor.UpperLeft;


            GUI.skin = shopg;

            // Item buttons only select a panel: up3 gives 1, up2 gives 2 and up1 gives 3. The
            // price labels are display text; the amounts charged are in the coins checks below.
            if (GUI.Button(new Rect(Perc(15), Perc(11), Perc (30), Perc(30)), up3)) {
                shopint = 1;
            }
            shopg.label.alignment = TextAnchor.UpperCenter;
            GUI.Label(new Rect(Perc(15), Perc(33), Perc (30), Perc(9)), "15");
            shopg.label.alignment = TextAnchor.UpperLeft;

            if (GUI.Button(new Rect(Perc(39), Perc(11), Perc(30), Perc(30)), up2))
            {
                shopint = 2;
            }
            shopg.label.alignment = TextAnchor.UpperCenter;
            GUI.Label(new Rect(Perc(39), Perc(33), Perc(30), Perc(15)), "25");
            shopg.label.alignment = TextAnchor.UpperLeft;

            if (GUI.Button(new Rect(Perc(59), Perc(11), Perc(30), Perc(30)), up1))
            {
                shopint = 3;
            }
            shopg.label.alignment = TextAnchor.UpperCenter;
            GUI.Label(new Rect(Perc(59), Perc(33), Perc(30), Perc(15)), "50");
            shopg.label.alignment = TextAnchor.UpperLeft;




            if (shopint == 1)
            {
                GUI.DrawTexture(new Rect(Screen.width - Perc(46), Perc(8), Perc(40), Perc(70)), frame);

                if (controller.GetComponent<ControllerScript>().russian == 0)
                {
                    GUI.Label(new Rect(Screen.width - Perc(44), Perc(10), Perc(37), Perc(55)), "Full tank. Enjoy the speed! Hero uses his hoverboard at the beginning of the game");
                    GUI.skin = main;
                    // GUI.Button is evaluated first, so the button is always drawn. The && then
                    // lets a click buy only when coins >= 15; with 20 coins, a click leaves 5 and
                    // saves.
                    if (GUI.Button(new Rect(Screen.width - Perc(36), Perc(65), Perc(20), Perc(10)), "Buy it!") && coins >= 15)
                    {
                        controller.GetComponent<ControllerScript>().bike = true;
                        coins -= 15;
                        Save();
                    }
                }
                else {
                    GUI.Label(new Rect(Screen.width - Perc(44), Perc(10), Perc(37), Perc(55)), "Полный бак. Не отказывай себе в скорости! Герой использует ховер в начале игры.");
                    GUI.skin = main;
                    if (GUI.Button(new Rect(Screen.width - Perc(36), Perc(65), Perc(20), Perc(10)), "Купить!") && coins >= 15)
                    {
                        controller.GetComponent<ControllerScript>().bike = true;
                        coins -= 15;
                        Save();
                    }
                }
            }

            // Sets biketimer to 400 for 25 coins, above the 300 that Load substitutes for 0.
            if (shopint == 2)
            {
                GUI.DrawTexture(new Rect(Screen.width - Perc(46), Perc(8), Perc(40), Perc(70)), frame);

                if (controller.GetComponent<ControllerScript>().russian == 0)
                {
                    GUI.Label(new Rect(Screen.width - Perc(44), Perc(10), Perc(37), Perc(55)), "New fuel formula. Be as fast as lightning! Hover stays in the air longer");
                    GUI.skin = main;
                    if (GUI.Button(new Rect(Screen.width - Perc(36), Perc(65), Perc(20), Perc(10)), "Buy it!") && coins >= 25)
                    {
                        controller.GetComponent<ControllerScript>().biketimer = 400;
                        coins -= 25;
                        Save();
                    }
                }
                else
                {
                    GUI.Label(new Rect(Screen.width - Perc(44), Perc(10), Perc(37), Perc(55)), "Новая формула топлива. Будь быстрее ветра! Ховер держится в воздухе дольше (Скорость ховера увеличена)");
                    GUI.skin = main;
                    if (GUI.Button(new Rect(Screen.width - Perc(36), Perc(65), Perc(20), Perc(10)), "Купить!") && coins >= 25)
                    {
                        controller.GetComponent<ControllerScript>().biketimer = 400;
                        coins -= 25;
                        Save();
                    }
                }

            }

            // Sets speed to 220 for 50 coins, above Load's fallback of 190.
            if (shopint == 3)
            {
                GUI.DrawTexture(new Rect(Screen.width - Perc(46), Perc(8), Perc(40), Perc(70)), frame);

                if (controller.GetComponent<ControllerScript>().russian == 0)
                {
                    GUI.Label(new Rect(Screen.width - Perc(44), Perc(10), Perc(37), Perc(55)), "Sedatives. Regular use of these drugs made your hero resistant to high pulse");
                    GUI.skin = main;
                    if (GUI.Button(new Rect(Screen.width - Perc(36), Perc(65), Perc(20), Perc(10)), "Buy it!") && coins >= 50)
                    {
                        controller.GetComponent<ControllerScript>().speed = 220;
                        coins -= 50;
                        Save();
                    }
                }
                else
                {
                    GUI.Label(new Rect(Screen.width - Perc(44), Perc(10), Perc(37), Perc(55)), "Седатив. Регулярный прием препаратов сделал героя устойчивым к высокому пульсу.");
                    GUI.skin = main;
                    if (GUI.Button(new Rect(Screen.width - Perc(36), Perc(65), Perc(20), Perc(10)), "Купить!") && coins >= 50)
                    {
                        controller.GetComponent<ControllerScript>().speed = 220;
                        coins -= 50;
                        Save();
                    }
                }

            }


            GUI.skin = boxes;

            if (GUI.Button(new Rect(Perc(7), Perc(5), Perc(10), Perc(10)), back))
            {
                shop = false;
            }
        }

    }
}
