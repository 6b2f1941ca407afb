/*
 * Moves a highlight through a menu of images with the left stick of any gamepad, and nudges slider
 * values with sideways pushes. Each frame Update runs both handlers, which share m_Index, so
 * sliders must hold at least as many entries as buttons. A vertical push past 0.1 moves the index
 * with wrap-around and recolors the old and new buttons. A horizontal push changes the Slider at
 * that same index by one step. Each axis has a latch flag, so one push gives one step.
 */
using UnityEngine;
using UnityEngine.UI;
using GamepadInput;

public class NavigationController : MonoBehaviour
{
    public Image[] buttons;

	public GameObject[] sliders;

    [SerializeField]
    private bool changed = false;

    /// <summary>
    /// Latch for horizontal steps, set only when a Slider-tagged entry was changed and cleared once
    /// the stick is back in the dead zone.
    /// </summary>
    private bool SlidersChange = false;

    [SerializeField]
    private int m_Index = 0;

    [SerializeField]
    private Color m_highlightedColor;

    [SerializeField]
    private Color m_buttonNeutralColor;

    [SerializeField]
    private int[, ] resolutions = {{1280, 720}, {1366, 768}, {1920, 1080} };

    [SerializeField]
    private void Start()
    {
        // The restore color is read from the first button only, so any button that loses the
        // highlight takes that color.
        m_buttonNeutralColor = buttons[0].color;
        m_highlightedColor = Color.red;
        buttons [m_Index].color = m_highlightedColor;
    }

    //Update the movement and the colors every frame
    void Update()
    {
        MoveAndChangeColor();
        ChangeSliderValue();

    }

    void ChangeSliderValue()
    {
        if (GamePad.GetAxis(GamePad.Axis.LeftStick, GamePad.Index.Any).x > 0.1f && !SlidersChange)
        {
			if (sliders [m_Index].tag.Equals ("Slider")) {
				Slider s;
				s = sliders [m_Index].GetComponent<Slider> ();
				// The value is truncated before stepping, so 2.7 becomes 3 going right and 1 going
				// left.
				int i = (int)s.value;
				i+= 1;
				s.value = i;
				SlidersChange = true;
			}
        }
        else if(GamePad.GetAxis(GamePad.Axis.LeftStick, GamePad.Index.Any).x < -0.1f && !SlidersChange){
			if (sliders [m_Index].tag.Equals ("Slider")) {
				Slider s;
				s = sliders [m_Index].GetComponent<Slider> ();
				int i = (int)s.value;
				i-= 1;
				s.value = i;
				SlidersChange = true;
			}
        }

        // Resets only when x is strictly between -0.1 and 0.1; a reading of exactly ±0.1 neither
        // steps nor releases the latch.
        if (GamePad.GetAxis(GamePad.Axis.LeftStick, GamePad.Index.Any).x < 0.1f)
        {
            if (GamePad.GetAxis(GamePad.Axis.LeftStick, GamePad.Index.Any).x > -0.1f)
            { 
                SlidersChange = false;
            }
        }
    }

    void MoveAndChangeColor()
    {
        //if the Y axis is moving upwards and its not already modifying anything
        if (GamePad.GetAxis(GamePad.Axis.LeftStick, GamePad.Index.Any).y > 0.1f && !changed)
        {
            //Change the colors of the buttons
            buttons[m_Index].color = m_buttonNeutralColor;

            if (m_Index > 0)
            {
                m_Index--;
            }
            else
            {
                // With three buttons, pushing up from index 0 wraps to 2, and pushing down from 2
                // wraps to 0.
                m_Index = buttons.Length - 1;
            }

            changed = true;
            buttons[m_Index].color = m_highlightedColor;

        }
        else if (GamePad.GetAxis(GamePad.Axis.LeftStick, GamePad.Index.Any).y < -0.1f && !changed)
        {

            buttons[m_Index].color = m_buttonNeutralColor;

            if (m_Index < buttons.Length - 1)
            {
                m_Index++;
            }
            else
            {
                m_Index = 0;
            }

            changed = true;
            buttons[m_Index].color = m_highlightedColor;

        }



        if (GamePad.GetAxis(GamePad.Axis.LeftStick, GamePad.Index.Any).y < .1f)
        {
            if (GamePad.GetAxis(GamePad.Axis.LeftStick, GamePad.Index.Any).y > -.1f)
            {
                changed = false;
            }
        }
    }

}
