using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the menu panels, and the stack of panels to go back to.
/// </summary>
public class MenuManager : MonoBehaviour
{
	public static MenuManager Instance;

	public TopPanel_ViewPresenter TopPanel;
	public MainMenu_ViewPresenter MainMenuPanel;
	public GunSelection_ViewPresenter GunSelectionPanel;
	public LevelSelection_ViewPresenter _levelSelection_Panel;
	public GameObject loadingScreen;
	public GameObject StorePanel;

	public Stack<GameObject> menuStack = new Stack<GameObject> ();

	void Awake ()
	{
		Instance = this;
	}

	void Start ()
	{
		AndroidPermissionsUsage.Instance.InitiatePermissionsUsage ();
	}
}
