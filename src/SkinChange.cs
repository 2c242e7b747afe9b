/*
 * Drives a swipeable character carousel. Update turns a horizontal swipe into a SwitchItems
 * coroutine. The coroutine slides the centred item out and its neighbour in, shifts _Skins by 2.5
 * units, and sets the new item's price or "Available" label in MainMenu_Controller before calling
 * SelectOrBuy. m_CurrentItemID is the shared index of the centred item, and _Timer keeps accepted
 * swipes at least half a second apart.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SkinChange : MonoBehaviour 
{
	public static SkinChange instance;
	private Animator m_Anim;
	[Space(10)]
	private Vector2 SwipeStartPos;
	/// <summary>
	/// The swipe threshold, set in Awake, is 10% of screen height on either axis, e.g. 1920 px tall
	/// gives 192 px.
	/// </summary>
	private float dragDistance; 
	public GameObject[] m_Items;
	/// <summary>
	/// Index of the centred item, kept between 0 and m_Items.Length - 1. It also indexes
	/// MainMenu_Controller's label and price arrays and GameSaves.AvailableCharecter, so those need
	/// at least as many entries.
	/// </summary>
	public int m_CurrentItemID;
	public int This_ID;
	private float _Timer;
	public GameObject _Skins;
	public Text _SelectBuy;
	
	private void Awake()
	{
		instance = this;
		dragDistance = Screen.height * 0.1f;
		SetToDefaults();
	}
	private void Start()
	{
		StopAllCoroutines();
	}
	/// <summary>
	/// Puts item 0 in the centre at scale 1.5 with its first child shown, leaves item 1 visible as
	/// the next item, hides the rest, and places every later item at x = 343.
	/// </summary>
	public void SetToDefaults()
	{
		m_CurrentItemID = 0;
		
		for(int i=0; i < m_Items.Length; i++)
		{
			RectTransform m_Item = m_Items[i].GetComponent<RectTransform>();
			if(i == 0)
			{
				if(m_Item.localPosition.x < 0)
				{
					m_Item.localPosition = new Vector3(0, m_Item.localPosition.y, m_Item.localPosition.z);
				}
				m_Item.gameObject.SetActive(true);
				m_Item.localScale = new Vector3(1.5f, 1.5f, 1.5f);
				m_Item.GetChild(0).gameObject.SetActive(true);
			}
			else
			{
				if(i == 1)
				{
					m_Item.gameObject.SetActive(true);
				}
				else
				{
					m_Item.gameObject.SetActive(false);
				}
				
				m_Item.localPosition = new Vector3(343, m_Item.localPosition.y, m_Item.localPosition.z);
				m_Item.localScale = new Vector3(1, 1, 1);
			}
		}
	}
	IEnumerator SwitchItems(int _ID)
	{
		GameObject _CurrItem = m_Items[m_CurrentItemID];
		bool Left;
		// _ID 0 steps back and any other value steps forward; at either end the coroutine stops
		// before changing anything. The item beyond the current one on the far side is hidden
		// first because it leaves the visible window.
		if(_ID == 0)
		{
			if(m_CurrentItemID == 0)
			{
				yield break;
			}
			if(m_CurrentItemID < m_Items.Length - 1)
			{
				m_Items[m_CurrentItemID + 1].SetActive(false);
			}
			Left = false;
		}
		else
		{
			if(m_CurrentItemID == (m_Items.Length - 1))
			{
				yield break;
			}
			if(m_CurrentItemID > 0)
			{
				m_Items[m_CurrentItemID - 1].SetActive(false);
			}
			Left = true;
		}
		

		// Left means moving forward: the current item plays CenterLeft, the new one plays
		// RightCenter, and _Skins moves 2.5 units left; going back mirrors this. The old item's
		// label and its two children are hidden.
		if(Left)
		{
			_CurrItem.GetComponent<Animator>().Play("CenterLeft");
			SwitchCharPic(false);
			MainMenu_Controller.instance.m_NotBoughtCharecter[m_CurrentItemID].gameObject.SetActive(false);
			MainMenu_Controller.instance.m_NotBoughtCharecter[m_CurrentItemID].transform.GetChild(0).gameObject.SetActive(false);
			MainMenu_Controller.instance.m_NotBoughtCharecter[m_CurrentItemID].transform.GetChild(1).gameObject.SetActive(false);
		}
		else
		{
			_CurrItem.GetComponent<Animator>().Play("CenterRight");
			SwitchCharPic(true);
			MainMenu_Controller.instance.m_NotBoughtCharecter[m_CurrentItemID].gameObject.SetActive(false);
			MainMenu_Controller.instance.m_NotBoughtCharecter[m_CurrentItemID].transform.GetChild(0).gameObject.SetActive(false);
			MainMenu_Controller.instance.m_NotBoughtCharecter[m_CurrentItemID].transform.GetChild(1).gameObject.SetActive(false);
		}
		if(_ID == 0)
		{
			m_CurrentItemID--;
			if(Left)
			{
				m_Items[m_CurrentItemID].GetComponent<Animator>().Play("RightCenter");
			}
			else
			{
				m_Items[m_CurrentItemID].GetComponent<Animator>().Play("LeftCenter");
			}
			// After the slide, the item beyond the new one on the same side is shown so a
			// neighbour is visible again; the backward wait is 0.25 s and the forward wait 0.35 s.
			yield return new WaitForSeconds(0.25f);
			if((m_CurrentItemID - 1) >= 0)
			{
				m_Items[m_CurrentItemID - 1].SetActive(true);
			}
		}
		else
		{
			m_CurrentItemID++;
			if(Left)
			{
				m_Items[m_CurrentItemID].GetComponent<Animator>().Play("RightCenter");
			}
			else
			{
				m_Items[m_CurrentItemID].GetComponent<Animator>().Play("LeftCenter");
			}
			yield return new WaitForSeconds(0.35f);
			if((m_CurrentItemID + 1) < m_Items.Length)
			{
				m_Items[m_CurrentItemID + 1].SetActive(true);
			}
		}
		
		MainMenu_Controller.instance.m_NotBoughtCharecter[m_CurrentItemID].gameObject.SetActive(true);
		MainMenu_Controller.instance.m_NotBoughtCharecter[m_CurrentItemID].transform.GetChild(0).gameObject.SetActive(true);
		MainMenu_Controller.instance.m_NotBoughtCharecter[m_CurrentItemID].transform.GetChild(1).gameObject.SetActive(true);
		
		// An unowned character shows its price; an owned one reads "Available", with child 0
		// hidden and child 1 shown.
		if(!GameSaves.AvailableCharecter[instance.m_CurrentItemID])
		{
			MainMenu_Controller.instance.m_NotBoughtCharecter[instance.m_CurrentItemID].text = MainMenu_Controller.instance.m_CharecterPrices[instance.m_CurrentItemID].ToString();
		}
		else
		{
			MainMenu_Controller.instance.m_NotBoughtCharecter[instance.m_CurrentItemID].text = "Available";
			MainMenu_Controller.instance.m_NotBoughtCharecter[instance.m_CurrentItemID].transform.GetChild(0).gameObject.SetActive(false);
			MainMenu_Controller.instance.m_NotBoughtCharecter[m_CurrentItemID].transform.GetChild(1).gameObject.SetActive(true);
		}

		MainMenu_Controller.instance.SelectOrBuy();
	}

	public void SwitchCharPic(bool _Right)
	{
		if(!_Right)
		{
			_Skins.transform.position = new Vector3(_Skins.transform.position.x - 2.5f, _Skins.transform.position.y , _Skins.transform.position.z);
		}
		else
		{
			_Skins.transform.position = new Vector3(_Skins.transform.position.x + 2.5f, _Skins.transform.position.y , _Skins.transform.position.z);
		}
	}
	private void Update()
	{
		_Timer += Time.deltaTime;

		if(GameSaves.GameStart)
		{
			return;
		}

		if(Input.touchCount > 0)
		{
			Touch touch = Input.touches[0];
			switch(touch.phase)
			{
				case TouchPhase.Began:
					SwipeStartPos = touch.position;
				break;

				case TouchPhase.Ended:
				
				// A swipe counts only if the first touch moved more than dragDistance on either
				// axis, and more horizontally than vertically. On a 1920 px tall screen, moving
				// from (500, 800) to (700, 850) passes the 192 px threshold with dx 200 against dy
				// 50; a rightward move goes to the previous item.
				if(Mathf.Abs(touch.position.x - SwipeStartPos.x) > dragDistance || Mathf.Abs(touch.position.y - SwipeStartPos.y) > dragDistance )
				{ 
					if(Mathf.Abs(touch.position.x - SwipeStartPos.x) > Mathf.Abs(touch.position.y - SwipeStartPos.y))
					{
						if(touch.position.x > SwipeStartPos.x)
						{
							if(_Timer > .5)
							{
								StartCoroutine("SwitchItems", 0);
								_Timer = 0;
							} 
							else
							{ 
								return;
							}
						}
						else
						{
							if(_Timer > .5)
							{
								StartCoroutine("SwitchItems", 1);
								_Timer = 0;
							}
							else
							{ 
								return;
							}
						}
					}//end of x>y
				}
				break;
			}
		}
	}
}
