/*
 * Reveals owned pets at startup: each of three PlayerPrefs keys equal to 2 activates its pet
 * object and sets the matching flag on REMOVEads.reAds.
 */
using UnityEngine;

public class SelectPet : MonoBehaviour {

    public static SelectPet SLPet;

    public GameObject PetF;
    public GameObject PetI;
    public GameObject PetFI;

    private void Awake()
    {
        // Assigned in Awake so that other scripts' Start and Update can reach the pets through
        // SLPet.
        SLPet = this;
    }

    void Start()
    {
        if (PlayerPrefs.GetInt("PetF") == 2)
        {
            PetF.SetActive(true);
            REMOVEads.reAds.YespetF = true;
        }
        if (PlayerPrefs.GetInt("PetI") == 2)
        {
            PetI.SetActive(true);
            REMOVEads.reAds.YespetI = true;

        }
        if (PlayerPrefs.GetInt("PetFI") == 2)
        {
            PetFI.SetActive(true);
            REMOVEads.reAds.YespetFI = true;

        }
    }
}
