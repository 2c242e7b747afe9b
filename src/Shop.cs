/*
 * Runs the shop. Buttons call ShopController with an item ID, which spends coins or diamonds held
 * in GameSaves, raises the matching level and plays a sound. It then calls UpgradeManager to
 * redraw prices and level markers, and saves. UpgradeManager also runs at Start and first
 * refreshes the money display through MainMenu_Controller, so that controller's instance must
 * already be assigned. A failed purchase shows a message box and changes no saved value.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour 
{
	public static Shop instance;
	public GameObject m_MessageBox;
	public Text m_MessageBoxText;
	[Space(10)]
	[SerializeField] private int m_ShieldPrice;
	[SerializeField] private int m_PermaDoubleCoinsPrice;
	[Header("Shield Upgrade Prices")]
	[SerializeField] private int[] m_ShieldUpgradePrice;
	[Header("Magnet Upgrade Prices")]
	[SerializeField] private int[] m_MagnetUpgradePrice;
	[Header("x2 Score Multiplayer>_Prices")]
	[SerializeField] private int[] m_x2ScoreUpgradePrice;
	[Header("Chest Upgrade Prices")]
	[SerializeField] private int[] m_ChestUpgradePrice;
	[Header("Upgrade Buttons")]
	public GameObject m_ShieldUpgradeButton;
	public GameObject m_MagnetUpgradeButton;
	public GameObject m_X2ScoreUpgradeButton;
	public GameObject m_ChestUpgradeButton;
	public GameObject m_X2CoinsUpgradeButton;

	[Header("Shield Upgrade levels")]
	public GameObject[] m_UpgradedShields;
	[Header("Magnet Upgrade levels")]
	public GameObject[] m_UpgradedMagnets;
	[Header("x2 Score Upgrade")]
	public GameObject[] m_UpgradedX2ScoreUpgrade;
	[Header("x2 Coins Upgrade")]
	public GameObject[] m_UpgradedX2CoinsUpgrade;
	[Header("Chest Upgrade")]
	public GameObject[] m_UpgradedChest;
	[Header("Upgrade Prices")]
	public Text[] m_UpgradePrices;
	[Header("Game Manager")]
	public Text m_CoinsCount;
	public Text m_DiamondsCount;
	
	private void Awake()
	{
		instance = this;
	}
	private void Start()
	{
		UpgradeManager();
	}
	/// <summary>
	/// ID 0 reports too few coins and ID 1 too few diamonds; any other ID leaves the box as it is.
	/// </summary>
	public void MessageBox(int _ID)
	{
		if(_ID == 0)
		{
			m_MessageBox.SetActive(true);
			m_MessageBoxText.text = "Not enough coins";
		}
		if(_ID == 1)
		{
			m_MessageBox.SetActive(true);
			m_MessageBoxText.text = "Not enough diamonds";
		}
	}
	/// <summary>
	/// Shows the main menu before a run, or the game over panel after one; the shop panel is not
	/// hidden here.
	/// </summary>
	public void Back()
	{
		if(!GameSaves.GameOver)
		{
			MainMenu_Controller.instance.m_MainMenu.gameObject.SetActive(true);
		}
		else
		{
			GameMenu_Controller.instance.GameOver.gameObject.SetActive(true);
		}
	}
	public void UpgradeManager()
	{
		MainMenu_Controller.instance.MoneyManager();

		// set prices text
		m_UpgradePrices[0].text = m_ShieldUpgradePrice[Mathf.Clamp(GameSaves.ShieldUpgrade, 0, m_ShieldUpgradePrice.Length - 1)].ToString();
		// The level is clamped into the price array, as for the shield, so a maxed magnet (level 3
		// with three prices) shows the last price at index 2.
		m_UpgradePrices[1].text = m_MagnetUpgradePrice[Mathf.Clamp(GameSaves.Magnetupgrade, 0, m_MagnetUpgradePrice.Length - 1)].ToString();
		m_UpgradePrices[2].text = m_x2ScoreUpgradePrice[Mathf.Clamp(GameSaves.x2ScoreUpgrade, 0, m_x2ScoreUpgradePrice.Length - 1)].ToString();
		m_UpgradePrices[3].text = m_ChestUpgradePrice[Mathf.Clamp(GameSaves.ChestUpgrade, 0, m_ChestUpgradePrice.Length - 1)].ToString();
		m_UpgradePrices[4].text = m_PermaDoubleCoinsPrice.ToString();

		// Only the index equal to the saved level matches, and markers 0 through that level are
		// switched on: level 2 lights markers 0, 1 and 2. A level at or past the array length
		// lights nothing, and nothing here switches markers off.
		for(int i=0; i < m_UpgradedShields.Length; i++)
		{
			if(GameSaves.ShieldUpgrade == i)
			{
				for(int j=0; j < (i+1); j++)
				{
					m_UpgradedShields[j].gameObject.SetActive(true);
				}
			}
		}
		for(int i=0; i < m_UpgradedMagnets.Length; i++)
		{
			if(GameSaves.Magnetupgrade == i)
			{
				for(int j=0; j < (i+1); j++)
				{
					m_UpgradedMagnets[j].gameObject.SetActive(true);
				}
			}
		}
		for(int i=0; i < m_UpgradedX2ScoreUpgrade.Length; i++)
		{
			if(GameSaves.x2ScoreUpgrade == i)
			{
				for(int j=0; j < (i+1); j++)
				{
					m_UpgradedX2ScoreUpgrade[j].gameObject.SetActive(true);
				}
			}
		}
		for(int i=0; i < m_UpgradedChest.Length; i++)
		{
			if(GameSaves.ChestUpgrade == i)
			{
				for(int j=0; j < (i+1); j++)
				{
					m_UpgradedChest[j].gameObject.SetActive(true);
				}
			}
		}
		for(int i=0; i < m_UpgradedX2CoinsUpgrade.Length; i++)
		{
			// Once permanent x2 coins is bought, every pass lights the first i+1 markers, so all
			// of them end up on and the button is greyed out; an empty array leaves the button as
			// it is.
			if(GameSaves.PermaDoubleCoins)
			{
				for(int j=0; j < (i+1); j++)
				{
					m_UpgradedX2CoinsUpgrade[j].gameObject.SetActive(true);
				}
				m_X2CoinsUpgradeButton.GetComponent <Button>().interactable = false;
			}
		}
	}
	/** Shop Controller
	* 
	* There are six upgrades ─
	*
	* 1) Shields
	*
	* 2) Shield Upgrade
	* 
	* 3) Magnet Upgrade
	* 
	* 4) x2 Score Upgrade
	* 
	* 5) Chest Upgrade
	* 
	* 6) x2 Coins ( permanently x2 coins earned, paid with diamonds )
	*
	*/

	public void ShopController(int _ID)
	{
		// Buy Shield
		if(_ID == 0)
		{
			// IDs follow the e_ShopItems order: 0 shield, 1 shield upgrade, 2 magnet, 3 x2 score,
			// 4 chest, 5 x2 coins. A shield has a flat coin price and adds one to the stock, with
			// no upper limit.
			if(GameSaves.Coins >= m_ShieldPrice)
			{
				GameSaves.Coins -= m_ShieldPrice;
				GameSaves.Shields++;

				Player_Controller.instance.m_SoundManager.PlayButtonClickCoinSound();
			}
			else
			{
				Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
				MessageBox(0);
			}
		}

		// Buy Magnet Upgrades
		if(_ID == 2)
		{
			// When the level equals the price count, the item is maxed and the click does nothing,
			// not even play a sound.
			if(GameSaves.Magnetupgrade < m_MagnetUpgradePrice.Length)
			{
				// The price is read at the current level before the level is raised. At level 1
				// with prices 100, 250 and 500 and 300 coins, the player pays 250, reaches level 2
				// and keeps 50.
				if(GameSaves.Coins >= m_MagnetUpgradePrice[GameSaves.Magnetupgrade])
				{
					GameSaves.Coins -= m_MagnetUpgradePrice[GameSaves.Magnetupgrade];					
					GameSaves.Magnetupgrade++;

					Player_Controller.instance.m_SoundManager.PlayButtonClickCoinSound();
					// Greys out the button as soon as the last tier is bought.
					if(GameSaves.Magnetupgrade == m_MagnetUpgradePrice.Length)
					{
						m_MagnetUpgradeButton.GetComponent<Button>().interactable = false;
					}
				}
				else
				{
					Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
					MessageBox(0);
				}
			}
		}

		// Buy x2 score multiplayer
		if(_ID == 3)
		{
			if(GameSaves.x2ScoreUpgrade < m_x2ScoreUpgradePrice.Length)
			{
				if(GameSaves.Coins >= m_x2ScoreUpgradePrice[GameSaves.x2ScoreUpgrade])
				{
					GameSaves.Coins -= m_x2ScoreUpgradePrice[GameSaves.x2ScoreUpgrade];					
					GameSaves.x2ScoreUpgrade++;

					Player_Controller.instance.m_SoundManager.PlayButtonClickCoinSound();
					if(GameSaves.x2ScoreUpgrade == m_x2ScoreUpgradePrice.Length)
					{
						m_X2ScoreUpgradeButton.GetComponent<Button>().interactable = false;
					}
				}
				else
				{
					Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
					MessageBox(0);
				}
			}
		}

		// Buy x2 Coins Upgrade
		if(_ID == 5)
		{
			// This item is paid in diamonds and bought once. The flag becomes true and the button
			// is disabled; a failure is reported through message ID 1.
			if(GameSaves.Diamonds >= m_PermaDoubleCoinsPrice)
			{
				GameSaves.Diamonds -= m_PermaDoubleCoinsPrice;
				GameSaves.PermaDoubleCoins = true;

				Player_Controller.instance.m_SoundManager.PlayButtonClickCoinSound();
				m_X2CoinsUpgradeButton.GetComponent <Button>().interactable = false;
			}
			else
			{
				Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
				MessageBox(1);
			}
		}

		// Buy Chest Duration Upgrade
		if(_ID == 4)
		{
			if(GameSaves.ChestUpgrade < m_ChestUpgradePrice.Length)
			{
				if(GameSaves.Coins >= m_ChestUpgradePrice[GameSaves.ChestUpgrade])
				{
					GameSaves.Coins -= m_ChestUpgradePrice[GameSaves.ChestUpgrade];					
					GameSaves.ChestUpgrade++;

					Player_Controller.instance.m_SoundManager.PlayButtonClickCoinSound();
					if(GameSaves.ChestUpgrade == m_ChestUpgradePrice.Length)
					{
						m_ChestUpgradeButton.GetComponent <Button>().interactable = false;
					}
				}
				else
				{
					Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
					MessageBox(0);
				}
			}
		}

		// Buy Shield Duration Upgrades
		if(_ID == 1)
		{
			if(GameSaves.ShieldUpgrade < m_ShieldUpgradePrice.Length)
			{
				if(GameSaves.Coins >= m_ShieldUpgradePrice[GameSaves.ShieldUpgrade])
				{
					GameSaves.Coins -= m_ShieldUpgradePrice[GameSaves.ShieldUpgrade];					
					GameSaves.ShieldUpgrade++;

					Player_Controller.instance.m_SoundManager.PlayButtonClickCoinSound();
					if(GameSaves.ShieldUpgrade == m_ShieldUpgradePrice.Length)
					{
						m_ShieldUpgradeButton.GetComponent <Button>().interactable = false;
					}
				}
				else
				{
					Player_Controller.instance.m_SoundManager.PlayButtonClickSimpleSound();
					MessageBox(0);
				}
			}
		}
		// Runs after every branch, including failed or maxed clicks, so labels are redrawn and
		// GameSaves.Save stores the current values each time.
		UpgradeManager();

		GameSaves.Save();
	}
}
