/*
 * Controls one stage button's price and lock overlay. Start reads the price from the heart
 * attribute of the XML entry whose name equals strNameIndex, and it reads the lock state from
 * saved progress. UnlockStage clears the lock, saves the stage as opened and, when a
 * PlayserviceSupport object exists, unlocks the achievement mapped to the stage name.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuStageButton : MonoBehaviour 
{
	/// <summary>
	/// Read by MainMenuStageSelect to choose between loading the stage and buying it.
	/// </summary>
	public bool			bIsLock;
	public GameObject	LockObj;
	public int 			price;
	public Text			textPrice;
	public string		strNameIndex;

	// Use this for initialization
	void Start () 
	{
		// int.Parse throws if the attribute is not an integer. An attribute of "30" gives price 30
		// and the label "x30".
		price 			= int.Parse(AutoXmlParser.Instance.getAttributeFind("ninja10_heart", "name", strNameIndex, "heart"));
		textPrice.text 	= "x"+price.ToString();

		// Locked exactly when the saved opened flag for this name is false.
		bIsLock = !MainMenuGameManager.IsOpenedStage(strNameIndex);
		if(bIsLock)
		{
			LockObj.SetActive(true);
		}
		else
		{
			LockObj.SetActive(false);
		}
	}
	
	public void UnlockStage()
	{
		bIsLock = false;
		LockObj.SetActive(false);
		// Saving the flag lets Start show the stage as unlocked on later loads.
		MainMenuGameManager.SetOpenedStage(strNameIndex, true);

		//ACHIEVEMENT - STAGE OPENED
		PlayserviceSupport	playServiceSupport = (PlayserviceSupport)FindObjectOfType(typeof(PlayserviceSupport));
		// Without a PlayserviceSupport object the stage still unlocks, but no achievement is sent.
		if(null != playServiceSupport)
		{
			// Matching is case-sensitive. A name not listed here unlocks no achievement.
			switch(strNameIndex)
			{
			case "TrioScene":
				playServiceSupport.UnlockArchive("YOUR_ACHIEVEMENT_ID_TRIOSCENE");
                break;

			case "Branches" :
				playServiceSupport.UnlockArchive("YOUR_ACHIEVEMENT_ID_BRANCHES");
			    break;

			case "BrickTower" :
				playServiceSupport.UnlockArchive("YOUR_ACHIEVEMENT_ID_BRICKTOWER");
			    break;

			case "CircleLeap" :
				playServiceSupport.UnlockArchive("YOUR_ACHIEVEMENT_ID_CIRCLELEAP");
			    break;

			case "ColorPath" :
				playServiceSupport.UnlockArchive("YOUR_ACHIEVEMENT_ID_COLORPATH");
			    break;

			case "DoneFall" :
				playServiceSupport.UnlockArchive("YOUR_ACHIEVEMENT_ID_DONEFALL");
			    break;

			case "GeometryJump" :
				playServiceSupport.UnlockArchive("YOUR_ACHIEVEMENT_ID_GEOMETRYJUMP");
			    break;

			case "HopIn" :
				playServiceSupport.UnlockArchive("YOUR_ACHIEVEMENT_ID_HOPIN");
			    break;

			case "JumpUp" :
				playServiceSupport.UnlockArchive("YOUR_ACHIEVEMENT_ID_JUMPUP");
			    break;

			case "NinjaHero" :
				playServiceSupport.UnlockArchive("YOUR_ACHIEVEMENT_ID_NINJAHERO");
			    break;

			case "PlatformJumper" :
				playServiceSupport.UnlockArchive("YOUR_ACHIEVEMENT_ID_PLATFORMJUMPER");
			    break;

			case "RunFloor" :
				playServiceSupport.UnlockArchive("YOUR_ACHIEVEMENT_ID_RUNFLOOR");
			    break;

			case "StickHero" :
				playServiceSupport.UnlockArchive("YOUR_ACHIEVEMENT_ID_STICKHERO");
			    break;

			case "SwitchTheGravity" :
				playServiceSupport.UnlockArchive("YOUR_ACHIEVEMENT_ID_SWITCHTHEGRAVITY");
			    break;

			case "wallBall" :
				playServiceSupport.UnlockArchive("YOUR_ACHIEVEMENT_ID_WALLBALL");
			    break;

			case "Zero" :
				playServiceSupport.UnlockArchive("YOUR_ACHIEVEMENT_ID_ZERO");
			    break;
			}
		}
	}
}
