using GamepadInput;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One selection field of the menu. It stays idle until a pad presses A, then that pad moves
/// through the characters, confirms with A and backs out with B.
/// </summary>
public class PlayerSelectionAction : MonoBehaviour
{


    public GameObject[] Arrows;
    public GameObject PressToActive;
    public GameObject PlayerImage;
    public GameObject AButton;
    public GameObject BButton;
    public Color MyColor;
    public Color StartedColor;
    public Image BackGroundIMG;
    private Image IMG_PlayerImage;

    public int CharacterIndex;

    [SerializeField]
    private GamePad.Index m_ControlledBy = GamePad.Index.Any;
    [SerializeField]
    private bool m_IAmActivated;
    [SerializeField]
    private bool m_IAlreadySelected = false;

    /// <summary>
    /// This latch makes one stick or D-pad push move the selection one step. It is cleared only
    /// once the stick is back inside plus or minus 0.9 and the D-pad reads zero.
    /// </summary>
    private bool UpOrDownSingleMove = false;

    public Sprite[] CharactersToSelect;
    public GameObject[] Models;

    public PlayerSelectionScript ScriptPlayerSelection;

    /// <summary>
    /// This is an index into both CharactersToSelect and Models, so the two arrays must have the
    /// same length and order.
    /// </summary>
    public int IndexToSelect = 0;

    public SoundsOnMenu ScriptSoundsOnMenu;

    public Animator UI;
    public GameObject chinAnim;

	// Use this for initialization
	void Start ()
    {
        // The Image is cached here because ChangePlayerImage uses it, and it would fail if called
        // before Start has run.
        IMG_PlayerImage = PlayerImage.GetComponent<Image>();
    }
    //---------------------Functions to Interact with game----------------------* 

    /// <summary>
    /// Obtain the index of Who is controlling this game object (0-Any,1-Controller1,2-Controller2,...)
    /// </summary>
    public int GetControlledBy()
    {
        return (int)m_ControlledBy;
    }

    /// <summary>
    /// Obtain the value from the bool m_IAmActivated  (Can be usefull in many ways in the future)
    /// </summary>
    public bool GetActivation()
    {
        return m_IAmActivated;
    }

    /// <summary>
    /// Active and Deactive the bool of this game object, 
    /// also change Background color of this field
    /// </summary>
    public void SetIamActivated(bool activated)
    {
        if(activated==true)
            BackGroundIMG.color = MyColor;
        else
            BackGroundIMG.color = StartedColor;

        m_IAmActivated = activated;
    }

    /// <summary>
    /// Obtain whether the player of this game object has confirmed the character.
    /// </summary>
    public bool GetAlreadySelected()
    {
        return m_IAlreadySelected;
    }

    /// <summary>
    /// Set whether the player of this game object has confirmed the character,
    /// and show the field that way.
    /// </summary>
    public void SetAlreadySelected(bool selected)
    {
        m_IAlreadySelected = selected;
        chinAnim.SetActive(selected);
        BButton.SetActive(selected);
        if (selected == true)
        {
            ActiveAButoon(false);
            SetArrowsOnOff(false);
            ActivePlayerImage(true);
        }
    }

    /// <summary>
    /// To set who will control this game object.
    /// </summary>
    public void SetControlledBy(GamePad.Index Control)
    {
        m_ControlledBy = Control;
    }

    /// <summary>
    /// Change the player image.
    /// </summary>
    public void ChangePlayerImage(Sprite ToChange)
    {
        IMG_PlayerImage.sprite = ToChange;
    }
    //--------------------------------------------------------------------------*

    //---------------------Move Functions---------------------------------------*

    /// <summary>
    /// Change the image for A or B in this game object on the Menu.
    /// </summary>
    void ChangeAToBButton(bool isA)
    {
        if (isA == true)
        {
            AButton.SetActive(true);
            BButton.SetActive(false);
        }
        else
        {
            AButton.SetActive(false);
            BButton.SetActive(true);
        }
    }

    /// <summary>
    /// Active and Desactive the arrows of the game object.
    /// </summary>
    public void SetArrowsOnOff(bool isOn)
    {
        // Only the first two entries of Arrows are used, so the array needs at least two elements.
        for (int i = 0; i < 2; i++)
        {
            if (isOn == true)
            {
                Arrows[i].SetActive(true);
            }
            else
            {
                Arrows[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Active and desactive the "press A to Active" section.
    /// </summary>
    public void ActiveScreen(bool isOn)
    {
        if (isOn == true)
        {
            PressToActive.SetActive(true);
        }
        else
        {
            PressToActive.SetActive(false);
        }
    }

    /// <summary>
    /// Active and Desactive the 3D players model to select.
    /// </summary>
    public void ActivePlayerModel(bool isOn)
    {
        if(isOn == true)
        {
            // Only the model at the current IndexToSelect is toggled. Callers hide the old model
            // before they change the index, or the old one stays visible.
            Models[IndexToSelect].SetActive(true);
        }
        else
        {
            Models[IndexToSelect].SetActive(false);
        }
    }

    /// <summary>
    /// Active and Desactive the player image.
    /// </summary>
    public void ActivePlayerImage(bool isOn)
    {
        // Before showing the portrait, the image is synced to the current character and the 3D
        // model is hidden, because the two are never shown together.
        ChangePlayerImage(CharactersToSelect[IndexToSelect]);
        ActivePlayerModel(false);

        if(isOn == true)
        {
            PlayerImage.SetActive(true);
        }
        else
        {
            PlayerImage.SetActive(false);
        }
    }

    /// <summary>
    /// Active and Desactive the button A.
    /// </summary>
    public void ActiveAButoon(bool isOn)
    {
        if (isOn == true)
        {
            AButton.SetActive(true);
        }
        else
        {
            AButton.SetActive(false);
        }
    }

    /// <summary>
    /// Check if this game object is active and its controller pressed A.
    /// If yes, the system active the Game object.
    /// </summary>
    void PressAToActive()
    {
        // Pads are tested in order from One to Four and only the first match in a frame is used.
        // ActivePlayerSelectionField fills the next free slot, not necessarily this field.
        if (m_IAmActivated == false && m_IAlreadySelected == false && (GamePad.GetButtonUp(GamePad.Button.A, GamePad.Index.One)) && ScriptPlayerSelection.CanSelectCHaracters == true)
        {
            ScriptPlayerSelection.ActivePlayerSelectionField((int)GamePad.Index.One, UI);
        }
        else if (m_IAmActivated == false && m_IAlreadySelected == false && (GamePad.GetButtonUp(GamePad.Button.A, GamePad.Index.Two)) && ScriptPlayerSelection.CanSelectCHaracters == true)
        {
            ScriptPlayerSelection.ActivePlayerSelectionField((int)GamePad.Index.Two, UI);
        }
        else if (m_IAmActivated == false && m_IAlreadySelected == false && (GamePad.GetButtonUp(GamePad.Button.A, GamePad.Index.Three)) && ScriptPlayerSelection.CanSelectCHaracters == true)
        {
            ScriptPlayerSelection.ActivePlayerSelectionField((int)GamePad.Index.Three, UI);
        }
        else if (m_IAmActivated == false && m_IAlreadySelected == false && (GamePad.GetButtonUp(GamePad.Button.A, GamePad.Index.Four)) && ScriptPlayerSelection.CanSelectCHaracters == true)
        {
            ScriptPlayerSelection.ActivePlayerSelectionField((int)GamePad.Index.Four, UI);
        }
    }

    /// <summary>
    /// Check if this game object is active and its controller pressed A.
    /// If yes, the system confirmed the player.
    /// </summary>
    void PressA()
    {
        // Confirming is rejected while m_ControlledBy is still Any, because GetButtonDown with Any
        // would react to every pad.
        if (m_IAmActivated == true && (GamePad.GetButtonDown(GamePad.Button.A, m_ControlledBy)) && m_IAlreadySelected == false && m_ControlledBy != GamePad.Index.Any 
            && ScriptPlayerSelection.CanSelectCHaracters == true)
        {
            UI.SetTrigger("Escolheu");
            chinAnim.SetActive(true);
            ScriptSoundsOnMenu.SelectedCharacter();
            // PlayersConfirmed is counted here and in PressB. LetsGoButtonActive compares it with
            // the number of joined pads, so the increment and decrement must stay paired.
            ScriptPlayerSelection.PlayersConfirmed++;
            m_IAlreadySelected = true;
            ChangeAToBButton(false);
            SetArrowsOnOff(false);
            ActivePlayerImage(true);
            ScriptPlayerSelection.LetsGoButtonActive();
        }
        else if (m_IAmActivated == true && (GamePad.GetButtonDown(GamePad.Button.A, m_ControlledBy)) && m_IAlreadySelected == true && 
            ScriptPlayerSelection.PlayersIn == 1 && ScriptPlayerSelection.PlayersConfirmed==1 && ScriptPlayerSelection.CanSelectCHaracters == true)
        {
            ScriptSoundsOnMenu.ImpossibleToConfirm();
        }
    }

    /// <summary>
    /// Check if this game object is active and its controller pressed B.
    /// If yes, the system disconfirmed the player.
    /// </summary>
    void PressB()
    {
        if (m_IAmActivated == true && (GamePad.GetButtonDown(GamePad.Button.B, m_ControlledBy)) && m_IAlreadySelected == true && ScriptPlayerSelection.CanSelectCHaracters == true)
        {
            ScriptSoundsOnMenu.UnselectCharacter();
            m_IAlreadySelected = false;
            ChangeAToBButton(true);
            SetArrowsOnOff(true);
            ScriptPlayerSelection.PlayersConfirmed--;
            ScriptPlayerSelection.LetsGoButtonActive();
            ActivePlayerImage(false);
            ActivePlayerModel(true);
            UI.SetTrigger("Entrou");
            chinAnim.SetActive(false);
        }
        else if (m_IAmActivated == true && (GamePad.GetButtonDown(GamePad.Button.B, m_ControlledBy)) && m_IAlreadySelected == false && ScriptPlayerSelection.CanSelectCHaracters == true)
        {
            // B on an unconfirmed field leaves the menu slot. The owner then compacts the
            // remaining fields, and it may return to the main menu if no pads are left.
            ScriptPlayerSelection.DisableSelection((int)m_ControlledBy);
            chinAnim.SetActive(false);
        }
    }

    /// <summary>
    /// Check if this game object is active and its controller pressed Up or Down.
    /// If yes, the system move to the next character or to the previous character.
    /// </summary>
    void NewMoveFunction()
    {

        // Only an exact reading of 1 or -1 counts as a push. Partial tilts never move the
        // selection.
        if ((GamePad.GetAxis(GamePad.Axis.LeftStick, m_ControlledBy).y == 1) || (GamePad.GetAxis(GamePad.Axis.Dpad, m_ControlledBy).y == 1))
        {
            if (UpOrDownSingleMove == false && m_IAlreadySelected == false)
            {

                ActivePlayerModel(false);
                UpOrDownSingleMove = true;

                // The selection wraps around. With 4 characters, moving up from 0 goes to 3, and
                // moving down from 3 goes to 0.
                if (IndexToSelect == 0)
                {
                    IndexToSelect = (CharactersToSelect.Length - 1);

                }
                else
                {
                    IndexToSelect--;
                }

                ScriptSoundsOnMenu.ButtonsUpAndDown();
                ActivePlayerModel(true);

            }
        }

        if ((GamePad.GetAxis(GamePad.Axis.LeftStick, m_ControlledBy).y == -1) || (GamePad.GetAxis(GamePad.Axis.Dpad, m_ControlledBy).y == -1))
        {
            if (UpOrDownSingleMove == false && m_IAlreadySelected == false)
            {
                ActivePlayerModel(false);
                UpOrDownSingleMove = true;
                if (IndexToSelect == (CharactersToSelect.Length - 1))
                {
                    IndexToSelect = 0;

                }
                else
                {
                    IndexToSelect++;
                }

                ScriptSoundsOnMenu.ButtonsUpAndDown();
                ActivePlayerModel(true);
            }


        }




        if ((GamePad.GetAxis(GamePad.Axis.LeftStick, m_ControlledBy).y < 0.9f) && (GamePad.GetAxis(GamePad.Axis.LeftStick, m_ControlledBy).y > -0.9f))
        {

            if ((GamePad.GetAxis(GamePad.Axis.Dpad, m_ControlledBy).y == 0) && UpOrDownSingleMove == true && m_IAlreadySelected == false)
            {
                UpOrDownSingleMove = false;
            }


        }



    }

    //--------------------------------------------------------------------------*


    // Update is called once per frame
    void Update()
    {
        //If this game object is active -> run the move functions.
        if (m_IAmActivated == true)
        {
            NewMoveFunction();
            PressA();
            PressB();

        }
        else // else -> Try to active this game object.
        {
            PressAToActive();
        }

    }


}
