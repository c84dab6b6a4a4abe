using UnityEngine;

/// <summary>
/// Publishes itself in Awake; fire is read every frame from the held fire button. win and isSale are
/// set in the scene or by the level.
/// </summary>
public class InputManager : MonoBehaviour {

    public static InputManager manager;
    public static bool fire;

    public bool win;
    public bool isSale;

    private void Awake()
    {
        manager = this;
    }

    void Update()
    {
        fire = Input.GetButton("Fire1");
    }
}
