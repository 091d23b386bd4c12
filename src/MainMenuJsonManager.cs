/*
 * Sets the static Instance and creates the XML parser on this object.
 */
using UnityEngine;

public class MainMenuJsonManager : MonoBehaviour 
{
	public static MainMenuJsonManager Instance = null;

	void Awake()
	{
		Instance = this;

		AutoXmlParser.create(this.gameObject);
	}
}
