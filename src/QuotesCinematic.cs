/*
 * Shows one quote from a fixed table of ten as a timed sequence, then starts a level. Awake fills
 * the table, and Start builds the quote text, author line and picture from the row chosen by
 * quoteNumber, all hidden. Update then runs a four-step state machine: fade in, hold for 5 s, fade
 * out, finish. Each step moves on only once all three elements have finished the current
 * animation. The last state hands off to Finish, which starts startLevel through the levels
 * manager.
 */
using UnityEngine;

/// <summary>
/// Quotes cinematic.
/// </summary>
[System.Serializable()]
public class QuotesCinematic : MonoBehaviour
{
	/// <summary>
	/// Row index into quotesArray, read in Start. It must be 0 to 9, or indexing the 10-row array
	/// throws IndexOutOfRangeException.
	/// </summary>
	public int quoteNumber;
	/// <summary>
	/// Level number passed to startLevelNoCinematic once the sequence ends.
	/// </summary>
	public int startLevel;
	
	quotesCinematicState state;
	
	GuiText titleText;
	GuiText subtitleText;
	GuiSprite imgQuote;
	
	/// <summary>
	/// Ten rows of three strings: column 0 is the quote, column 1 the author line and column 2 the
	/// texture path given to GuiSprite.init.
	/// </summary>
	string[,] quotesArray;
	
	public virtual void Awake()
	{
		// Filled in Awake, which Unity runs before Start, so the table is ready when Start indexes
		// it.
		quotesArray = new string[10, 3];
		quotesArray[0, 0] = "Our whole life is solving puzzles";
		quotesArray[0, 1] = "_Erno_Rubik";
		quotesArray[0, 2] = "Textures/Quotes/1";
		
		quotesArray[1, 0] = "The art of simplicity is a puzzle of complexity";
		quotesArray[1, 1] = "_Douglas_Horton";
		quotesArray[1, 2] = "Textures/Quotes/2";
		
		quotesArray[2, 0] = "Solving big problems is easier\nthan solving little problems";
		quotesArray[2, 1] = "_Sergey_Brin";
		quotesArray[2, 2] = "Textures/Quotes/3";
		
		quotesArray[3, 0] = "We cannot solve our problems with the\nsame thinking we used when we created them";
		quotesArray[3, 1] = "_Albert_Einstein";
		quotesArray[3, 2] = "Textures/Quotes/4";
		
		quotesArray[4, 0] = "People are good at intuition, living our lives.\nWhat are computers good at? Memory";
		quotesArray[4, 1] = "_Eric_Schmidt";
		quotesArray[4, 2] = "Textures/Quotes/5";
		
		quotesArray[5, 0] = "Who in the world am I?\nAh, that's the great puzzle";
		quotesArray[5, 1] = "_Lewis_Carroll";
		quotesArray[5, 2] = "Textures/Quotes/6";
		
		quotesArray[6, 0] = "The answer to the great question... of life,\nthe universe and everything... is... 42";
		quotesArray[6, 1] = "_Douglas_Adams";
		quotesArray[6, 2] = "Textures/Quotes/7";
		
		quotesArray[7, 0] = "I did not plan to make the cube";
		quotesArray[7, 1] = "_Erno_Rubik";
		quotesArray[7, 2] = "Textures/Quotes/8";
		
		quotesArray[8, 0] = "Expect problems and eat them for breakfast";
		quotesArray[8, 1] = "_Alfred_Armand_Montapert";
		quotesArray[8, 2] = "Textures/Quotes/9";
		
		quotesArray[9, 0] = "Intellectuals solve problems,\ngeniuses prevent them";
		quotesArray[9, 1] = "_Albert_Einstein";
		quotesArray[9, 2] = "Textures/Quotes/10";
	}
	
	// Use this for initialization
	public virtual void Start()
	{
		state = quotesCinematicState.showTitle;
	
		titleText = gameObject.AddComponent("GuiText") as GuiText;
		// The quote is wrapped in literal double quotes. The font size is Screen.height / 16 in
		// integer division, so 720 gives 45. Every element starts hidden so that the first state
		// can fade it in.
		titleText.init(new Vector3(0.5f,0.25f, 0.1f),"\""+quotesArray[quoteNumber, 0]+"\"", Color.black, Screen.height / 16).setAnchor(TextAnchor.LowerCenter).hide();
	
		subtitleText = gameObject.AddComponent("GuiText") as GuiText;
		subtitleText.init(new Vector3(0.9f,0.175f, 0.1f),quotesArray[quoteNumber, 1], Color.black, Screen.height / 12).setAnchor(TextAnchor.MiddleRight).hide();
	
		imgQuote = gameObject.AddComponent("GuiSprite") as GuiSprite;
		imgQuote.init(new Vector3(0.5f,0.675f, 0), quotesArray[quoteNumber, 2], new Rect(-Screen.width/7, -Screen.width/7, Screen.width/3.5f, Screen.width/3.5f)).hide();
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
		switch(state)
		{
			case quotesCinematicState.showTitle:
				// The anim results are multiplied rather than joined with &&, so all three calls
				// run on every frame. The state moves on only when none of them returns zero.
				if(titleText.anim("show_title", typeAnimGui.fadeShow, 0.5f) * subtitleText.anim("show_title", typeAnimGui.fadeShow, 0.5f)  * imgQuote.anim("show_title", typeAnimGui.fadeShow, 0.5f) != 0)
					state = quotesCinematicState.waitTitle;
				break;
			case quotesCinematicState.waitTitle:
				if(titleText.anim("wait_title", typeAnimGui.wait, 5f) * subtitleText.anim("wait_title", typeAnimGui.wait, 5f)  * imgQuote.anim("wait_title", typeAnimGui.wait, 5f) != 0)
				state = quotesCinematicState.hideTitle;
				break;
			case quotesCinematicState.hideTitle:
				if((titleText.anim("hide_title", typeAnimGui.fadeHide, 0.5f) * subtitleText.anim("hide_title", typeAnimGui.fadeHide, 0.5f)  * imgQuote.anim("hide_title", typeAnimGui.fadeHide, 0.5f) != 0))
				state = quotesCinematicState.finish;
				break;
			
			// No state follows finish, so Finish runs on every Update from here on while this
			// component is active.
			case quotesCinematicState.finish:
				Finish();
				break;
		}
	}

	public virtual void Finish()
	{
		LevelsManager.DefaultLevelsManager().startLevelNoCinematic(startLevel);
	}
}
