// Does the engine's part, as the two scene files would: builds the splash scene, runs frames until
// it opens scene 1, then builds scene 1 and plays it as a player would, printing what each job shows.
using SDK.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Steps quarter-second frames. Run(1) takes steps at t = 0, 0.25, 0.5 and 0.75, so four frames and
// Engine.time grows by 1.
void Run(float seconds) { for (var t = 0f; t < seconds; t += 0.25f) Engine.Step(0.25f); }
// Starts inactive, so whether it ends up shown is decided by the script that reads prefs in its
// Start.
GameObject Hidden() { var obj = new GameObject(); obj.SetActive(false); return obj; }

// Scene 0: the splash.
var splash = new GameObject().AddComponent<splControl>();
(splash.popupNetwork, splash.spl) = (new GameObject(), new GameObject());
splash.btnStartGame = new GameObject().AddComponent<Button>();
// Something in the splash scene sets loadedScene to 1, either by its own timing or through the
// Start button, and LoadScene then ends every splash object.
while (SceneManager.loadedScene != 1)
{
    Run(0.25f);
    // The recheck avoids pressing Start on a frame that has already opened scene 1. The network
    // popup only shows when the SDK got no answer.
    if (SceneManager.loadedScene != 1 && splash.popupNetwork.activeSelf)
    {
        Console.WriteLine($"{Engine.time}s: network popup up; Start is pressed");
        splash.btnStartGame.onClick.Invoke();
    }
}
Console.WriteLine($"{Engine.time}s: scene 1 opens; more apps:");
// listMoreApp stays null when the SDK never finished, and the empty list then prints nothing.
foreach (var app in ConstantSdk.listMoreApp ?? new())
    Console.WriteLine($"  {app.name} ({app.package_name}) {app.url}");

// Scene 1: the main scene.
var input = new GameObject().AddComponent<InputManager>();
var ads = new GameObject().AddComponent<REMOVEads>();
var select = new GameObject().AddComponent<SelectPet>();
(select.PetF, select.PetI, select.PetFI) = (Hidden(), Hidden(), Hidden());
// DestroyMe reacts to this tag. The pet is parented under this object below.
var player = new GameObject { tag = "Player" };
var pet = new GameObject().AddComponent<petMove>();
var anim = pet.gameObject.AddComponent<Animator>();
pet.transform.parent = player.transform;
(pet.pos1, pet.pos2) = (new GameObject().transform, new GameObject().transform);
(pet.pos1.position, pet.pos2.position) = (new Vector3(2, 0, 0), new Vector3(-2, 0, 0));
var popup = new GameObject().AddComponent<popRemoveds>();
(popup.pop, popup.popRemove, popup.popRemoveSale) = (popup.gameObject, Hidden(), Hidden());
var shot = new GameObject().AddComponent<DestroyMe>();
(shot.aliveTime, shot.Effect) = (3, new GameObject { tag = "Effect" });
shot.transform.position = new Vector3(1, 1, 0);

void Show(string when) => Console.WriteLine($"{when}: pet at {pet.transform.position}, scale x {pet.transform.localScale.x}, "
    + $"isMove {anim.GetBool("isMove")}, isVic {anim.GetBool("isVic")}; remove-ads popup up {popup.pop.activeSelf}");

// A new behaviour gets Awake, Start and its first Update all in this one frame.
Run(0.25f);
Console.WriteLine($"pets shown: PetF {ads.YespetF}, PetI {ads.YespetI}, PetFI {ads.YespetFI}; sale offer {popup.popRemoveSale.activeSelf}");
// InputManager copies this held button into its static fire flag on every Update.
Input.held.Add("Fire1");
Run(1);
Show("fire held 1s");
Input.held.Clear();
Run(1);
Show("fire released 1s");
input.win = true;
Run(0.25f);
Show("win");
// Delivers the trigger the way physics would, with a collider on the Player object.
shot.gameObject.SendMessage("OnTriggerEnter2D", player.AddComponent<Collider2D>());
// The newest object in the list is the effect copy that the hit just made.
Console.WriteLine($"shot touches the Player: gone {shot.gameObject.destroyed}, effect at {Engine.objects.Last().transform.position}");
// Step clears pressed keys at its end, so Escape counts for one frame only.
Input.pressed.Add(KeyCode.Escape);
Run(0.25f);
Show("back key");
popup.pop.SetActive(true);
// Store answers unpaid unless answerPaid is set, so buyRemoveAds stays 0 here.
popup.BuyRemoveAds();
Console.WriteLine($"buy button: popup up {popup.pop.activeSelf}, saved buyRemoveAds = {PlayerPrefs.GetInt("buyRemoveAds")}");
