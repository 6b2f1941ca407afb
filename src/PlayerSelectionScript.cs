using System.Collections.Generic;
using UnityEngine;
using GamepadInput;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;


/// <summary>
/// Owns the join order of the pads and the shared counters, and hands the final picks to
/// InfosToGame.
/// </summary>
public class PlayerSelectionScript : MonoBehaviour
{

    public GameObject MainMenuGameObject;
    public GameObject LetsGoButton;

    /// <summary>
    /// Fields are filled in join order. Index i belongs to the pad at position i in m_ControlledBy.
    /// </summary>
    public PlayerSelectionAction[] PlayerAction;

    public int PlayersIn = 0;
    public int PlayersConfirmed = 0;

    //------------------------------
    /// <summary>
    /// Controlled By.
    /// 1 , 2, 3 , 4 -> Controller
    /// </summary>
    private List<int> m_ControlledBy = new List<int>();
    private int[] m_PlayersIndex = new int[4] { 0, 0, 0, 0 };
    private bool[] UpOrDownSingleMove = new bool[4] { false, false, false, false };
    //------------------------------

    private InfosToGame m_InfosToGame;

    public SoundsOnMenu ScriptSoundsOnMenu;

    private bool AlreadySend = false;


    public bool CanSelectCHaracters = true;
    public Image IMG_Fade;
    private AudioController m_AudioController;

    // Use this for initialization
    void Start ()
    {
        
        // The choices left from an earlier visit are cleared, so that each time selection runs the
        // pads and characters are added fresh.
        m_InfosToGame = InfosToGame.Instance;
        m_AudioController = AudioController.Instance;
        m_InfosToGame.ControlledBy.Clear();
        m_InfosToGame.PlayersChoice.Clear();
        
	}
	
	// Update is called once per frame
	void Update ()
    {
        //If don't have Players-> Go back to the Main MENU.
        if (GamePad.GetButtonDown(GamePad.Button.B, GamePad.Index.Any) && m_ControlledBy.Count == 0)
        {
            ScriptSoundsOnMenu.BackToMainMenu();
            MainMenuGameObject.SetActive(true);
            this.gameObject.SetActive(false);
        }

        SendInfosAfterDone();

    }

    /// <summary>
    /// Use this function to Active a field for a Especific controller.
    /// PlayerSelectionAction is a script that has the funcion to active the script,so it is
    /// Like a Controller.
    /// </summary>
    public void ActivePlayerSelectionField(int Controller,Animator UI)
    {

        // The same pad is never added twice, and no more than 4 fields are ever used. The slot
        // taken is PlayersIn, which is the next free index.
        if (PlayersIn < 4 && !m_ControlledBy.Contains(Controller))
        {
            UI.SetTrigger("Entrou");

            m_ControlledBy.Add(Controller);

            PlayerAction[PlayersIn].ActiveAButoon(true);
            PlayerAction[PlayersIn].ActivePlayerModel(true);
            PlayerAction[PlayersIn].ActiveScreen(false);
            PlayerAction[PlayersIn].SetArrowsOnOff(true);
            PlayerAction[PlayersIn].SetControlledBy((GamePad.Index)Controller);
            PlayerAction[PlayersIn].SetIamActivated(true);

            PlayersIn++;
        }

    }


    /// <summary>
    /// Send the Controllers that use the game.
    /// This function send this to the OptionsObject that keep the info on all scene.
    /// </summary>
    void SendInfosAfterDone()
    {

        // Starting needs 2 or 3 joined players, all of them confirmed. AlreadySend and
        // CanSelectCHaracters keep the data from being sent twice and lock every field.
        if (GamePad.GetButtonDown(GamePad.Button.A, GamePad.Index.Any) && PlayersIn > 1 && PlayersIn < 4 && m_ControlledBy.Count == PlayersConfirmed && !AlreadySend && CanSelectCHaracters == true)
        {
            CanSelectCHaracters = false;
            ScriptSoundsOnMenu.ClickToProceed();
            // Entries are written in slot order. So PlayersChoice[i] and ControlledBy[i] describe
            // the same player.
            for (int i = 0; i < PlayersConfirmed; i++)
            {
                AlreadySend = true;
                m_InfosToGame.PlayersChoice.Add(PlayerAction[i].IndexToSelect);
                m_InfosToGame.ControlledBy.Add(PlayerAction[i].GetControlledBy());

            }

            StartCoroutine(FadeIn());
        }

    }

    IEnumerator FadeIn()
    {
        float myTime = 0;
        // waitTime only scales the Lerp. The loop really ends after 2 seconds, so the fade reaches
        // only about 2/200 of its range before the final color is set.
        float waitTime = 200;

        while (myTime < waitTime)
        {
            IMG_Fade.color = Color.Lerp(new Color(0, 0, 0, 0f), new Color(0, 0, 0, 255), myTime / waitTime);
            // Volume goes down by 0.05 every frame, however long the frame takes.
            m_AudioController.m_soundVolume -=0.05f;
            m_AudioController.SoundVolume();
            myTime += Time.deltaTime;

            if (myTime >= 2) //Stop the fade after 2 seconds.
            {
                myTime = waitTime;
            }

            yield return null; 
             
        }

        IMG_Fade.color = new Color(0, 0, 0, 255);

        // The audio controller is destroyed before the scene loads, so its music does not carry
        // into the match.
        Destroy(FindObjectOfType<AudioController>().gameObject);

        switch (m_InfosToGame.GameMode)
        {
            case InfosToGame.MyGameModes.OneVsOne:
                SceneManager.LoadScene("Game1x1");
                break;
            case InfosToGame.MyGameModes.TwoVsTwo:
                SceneManager.LoadScene("Game2x2");
                break;
           
        }

    }

    /// <summary>
    /// Disable the Player Selection Field in an Especifc controller
    /// </summary>
    public void DisableSelection(int Controller)
    {
        
        if (m_ControlledBy.Contains(Controller))
        {
            //Track the Index of an specific Controller
            int FieldIndex = m_ControlledBy.FindIndex(x => x == Controller);

            PlayerAction[FieldIndex].ActiveAButoon(false);
            PlayerAction[FieldIndex].ActivePlayerImage(false);
            PlayerAction[FieldIndex].ActiveScreen(true);
            PlayerAction[FieldIndex].SetArrowsOnOff(false);
            PlayerAction[FieldIndex].SetControlledBy(GamePad.Index.Any);
            PlayerAction[FieldIndex].ActivePlayerModel(false);
            PlayerAction[FieldIndex].SetIamActivated(false);
            PlayerAction[FieldIndex].IndexToSelect = 0;



            // Every field after the freed slot is moved down by one, so the joined fields stay
            // contiguous from index 0 and keep matching m_ControlledBy after the Remove below.
            for (int i = FieldIndex; i < m_ControlledBy.Count; i++)
            {
                //Reorder using 2 fields in vector.
                if (i > 0 && !PlayerAction[i - 1].GetActivation())
                {
                    PlayerAction[i].ActivePlayerModel(false);
                    PlayerAction[i - 1].ActiveAButoon(true);
                    PlayerAction[i].ActiveAButoon(false);
                    PlayerAction[i].ActivePlayerImage(false);
                    PlayerAction[i - 1].ActiveScreen(false);
                    PlayerAction[i].ActiveScreen(true);
                    PlayerAction[i - 1].SetArrowsOnOff(true);
                    PlayerAction[i].SetArrowsOnOff(false);
                    PlayerAction[i - 1].SetControlledBy((GamePad.Index)PlayerAction[i].GetControlledBy());
                    PlayerAction[i].SetControlledBy(GamePad.Index.Any);
                    PlayerAction[i - 1].SetIamActivated(true);
                    PlayerAction[i].SetIamActivated(false);
                    PlayerAction[i - 1].IndexToSelect = PlayerAction[i].IndexToSelect;
                    PlayerAction[i - 1].ActivePlayerModel(true);
                    PlayerAction[i].IndexToSelect = 0;
                    PlayerAction[i - 1].ChangePlayerImage(PlayerAction[i - 1].CharactersToSelect[PlayerAction[i - 1].IndexToSelect]);
                    PlayerAction[i].ChangePlayerImage(PlayerAction[i].CharactersToSelect[PlayerAction[i].IndexToSelect]);
                    PlayerAction[i - 1].SetAlreadySelected(PlayerAction[i].GetAlreadySelected());
                    PlayerAction[i].SetAlreadySelected(false);

                }
            }



            // The pad is removed after the shift, so that FieldIndex and the loop bound still use
            // the old list.
            m_ControlledBy.Remove(Controller);
            PlayersIn--;


            //If is the 1st controller -> Go back to the Main MENU.
            if (m_ControlledBy.Count == 0)
            {
                ScriptSoundsOnMenu.BackToMainMenu();
                MainMenuGameObject.SetActive(true);
                this.gameObject.SetActive(false);
            }



        }
    }


   /// <summary>
   /// This function make Active the Button to Proceed to the next Scene.
   /// It happens when the amount of players has confirmed the selection.
   /// </summary>
   public void LetsGoButtonActive()
    {

        // The button appears only for 2 or 3 joined players when all of them are confirmed. This
        // is the same rule SendInfosAfterDone uses.
        if (PlayersConfirmed==m_ControlledBy.Count && PlayersIn>1 && PlayersIn<4)
        {
            LetsGoButton.SetActive(true);
        }
        else
        {
            LetsGoButton.SetActive(false);
        }

    }

}
