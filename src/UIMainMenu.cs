using UnityEngine;

/// <summary>
/// The main scene's menu: the player's name, level and money, and one button per screen in Screens.
/// Hidden while a panel is open.
/// </summary>
public class UIMainMenu : MonoBehaviour
{
	public TextMesh PlayerName;
	public TextMesh Level;
	public TextMesh Gold;
	public TextMesh Coin;
	public tk2dUIItem[] Buttons;
	public UIConfig[] Screens;

	public bool Show
	{
		get { return gameObject.activeSelf; }
		set { gameObject.SetActive(value); }
	}

	private void Awake()
	{
		for (int i = 0; i < Buttons.Length; i++)
		{
			UIConfig id = Screens[i];
			// Each button is named after its screen, e.g. "Backpack" opens ui_Backpack.
			Buttons[i].name = id.ToString().Substring(3);
			Buttons[i].OnClick += () => mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(id);
		}
	}

	private void Update()
	{
		PlayerInfo player = mySingleton<PlayerInfo>.Instance;
		PlayerName.text = player.playerName;
		Level.text = "Lv." + player.level;
		Gold.text = player.gold.ToString();
		Coin.text = player.coin.ToString();
	}
}
