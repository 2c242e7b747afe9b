/*
 * A serializable pairing of a skin texture with the objects that go with it; ShowItems turns every
 * listed object on or off together.
 */
using UnityEngine;

[System.Serializable]
public class PlayerSkin
{
    public Texture m_Skin;
    public GameObject[] m_SkinItems;

    //custom method
    public void ShowItems(bool _Show)
    {
        foreach (GameObject item in m_SkinItems)
        {
            item.SetActive(_Show);
        }
    }
}
