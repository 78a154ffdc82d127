/*
 * Shows one help panel at a time out of twelve and closes the help canvas. showHelp takes a
 * lowercase key, turns on the matching panel and turns off the other eleven, so whichever panel
 * was open before is hidden. closeCanvas plays the click sound through the AudioSource that Start
 * takes from the GameManager, then deactivates this canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class GuiHelp : MonoBehaviour {
    AudioSource audio;
    public GameManager Game;

    /// <summary>
    /// showHelp toggles these twelve panels. Each must be assigned in the Inspector, because every
    /// case touches all of them and an unassigned one would throw.
    /// </summary>
    public GameObject helpTurn;
    public GameObject helpSpring;
    public GameObject helpTrain;
    public GameObject helpElevator;
    public GameObject helpPortal;
    public GameObject helpSpike;
    public GameObject helpSmallMon;
    public GameObject helpMagicMon;
    public GameObject helpShooterMon;
    public GameObject helpWeakPoison;
    public GameObject helpStrongPoison;
    public GameObject helpBossSkill;

    /// <summary>
    /// The switch compares exact strings, so keys are case-sensitive. An unrecognized key changes
    /// nothing and leaves the current panel shown. Adding a panel means adding a field and setting
    /// it in every case; otherwise it would stay visible next to the chosen one.
    /// </summary>
    public void showHelp(string str) {
        switch(str) {
            // Each case writes all twelve flags rather than only the old and new panel, so the
            // result never depends on which panel was open.
            case "turn":
                helpTurn.gameObject.SetActive(true);
                helpSpring.gameObject.SetActive(false);
                helpTrain.gameObject.SetActive(false);
                helpElevator.gameObject.SetActive(false);
                helpPortal.gameObject.SetActive(false);
                helpSpike.gameObject.SetActive(false);
                helpSmallMon.gameObject.SetActive(false);
                helpMagicMon.gameObject.SetActive(false);
                helpShooterMon.gameObject.SetActive(false);
                helpWeakPoison.gameObject.SetActive(false);
                helpStrongPoison.gameObject.SetActive(false);
                helpBossSkill.gameObject.SetActive(false);
               break;
            // With "spring", helpTurn is switched off here in case the previous call showed it.
            case "spring":
                helpTurn.gameObject.SetActive(false);
                helpSpring.gameObject.SetActive(true);
                helpTrain.gameObject.SetActive(false);
                helpElevator.gameObject.SetActive(false);
                helpPortal.gameObject.SetActive(false);
                helpSpike.gameObject.SetActive(false);
                helpSmallMon.gameObject.SetActive(false);
                helpMagicMon.gameObject.SetActive(false);
                helpShooterMon.gameObject.SetActive(false);
                helpWeakPoison.gameObject.SetActive(false);
                helpStrongPoison.gameObject.SetActive(false);
                helpBossSkill.gameObject.SetActive(false);
                break;
            // Calling "train" twice in a row is harmless, because the same states are simply
            // written again.
            case "train":
                helpTurn.gameObject.SetActive(false);
                helpSpring.gameObject.SetActive(false);
                helpTrain.gameObject.SetActive(true);
                helpElevator.gameObject.SetActive(false);
                helpPortal.gameObject.SetActive(false);
                helpSpike.gameObject.SetActive(false);
                helpSmallMon.gameObject.SetActive(false);
                helpMagicMon.gameObject.SetActive(false);
                helpShooterMon.gameObject.SetActive(false);
                helpWeakPoison.gameObject.SetActive(false);
                helpStrongPoison.gameObject.SetActive(false);
                helpBossSkill.gameObject.SetActive(false);
                break;
            // All the changes land in the same frame, so the player never sees two panels at once
            // or none in between.
            case "elevator":
                helpTurn.gameObject.SetActive(false);
                helpSpring.gameObject.SetActive(false);
                helpTrain.gameObject.SetActive(false);
                helpElevator.gameObject.SetActive(true);
                helpPortal.gameObject.SetActive(false);
                helpSpike.gameObject.SetActive(false);
                helpSmallMon.gameObject.SetActive(false);
                helpMagicMon.gameObject.SetActive(false);
                helpShooterMon.gameObject.SetActive(false);
                helpWeakPoison.gameObject.SetActive(false);
                helpStrongPoison.gameObject.SetActive(false);
                helpBossSkill.gameObject.SetActive(false);
                break;
            // For "portal", the fifth panel is the only one left active.
            case "portal":
                helpTurn.gameObject.SetActive(false);
                helpSpring.gameObject.SetActive(false);
                helpTrain.gameObject.SetActive(false);
                helpElevator.gameObject.SetActive(false);
                helpPortal.gameObject.SetActive(true);
                helpSpike.gameObject.SetActive(false);
                helpSmallMon.gameObject.SetActive(false);
                helpMagicMon.gameObject.SetActive(false);
                helpShooterMon.gameObject.SetActive(false);
                helpWeakPoison.gameObject.SetActive(false);
                helpStrongPoison.gameObject.SetActive(false);
                helpBossSkill.gameObject.SetActive(false);
                break;
            // Only helpSpike is left on, and it appears only if its parent canvas is itself
            // active.
            case "spike":
                helpTurn.gameObject.SetActive(false);
                helpSpring.gameObject.SetActive(false);
                helpTrain.gameObject.SetActive(false);
                helpElevator.gameObject.SetActive(false);
                helpPortal.gameObject.SetActive(false);
                helpSpike.gameObject.SetActive(true);
                helpSmallMon.gameObject.SetActive(false);
                helpMagicMon.gameObject.SetActive(false);
                helpShooterMon.gameObject.SetActive(false);
                helpWeakPoison.gameObject.SetActive(false);
                helpStrongPoison.gameObject.SetActive(false);
                helpBossSkill.gameObject.SetActive(false);
                break;
            // Keys are lowercase with no separators; a caller passing "SmallMon" matches no case
            // and nothing changes.
            case "smallmon":
                helpTurn.gameObject.SetActive(false);
                helpSpring.gameObject.SetActive(false);
                helpTrain.gameObject.SetActive(false);
                helpElevator.gameObject.SetActive(false);
                helpPortal.gameObject.SetActive(false);
                helpSpike.gameObject.SetActive(false);
                helpSmallMon.gameObject.SetActive(true);
                helpMagicMon.gameObject.SetActive(false);
                helpShooterMon.gameObject.SetActive(false);
                helpWeakPoison.gameObject.SetActive(false);
                helpStrongPoison.gameObject.SetActive(false);
                helpBossSkill.gameObject.SetActive(false);
                break;
            // The three monster panels are not grouped, so choosing "magicmon" hides the small and
            // shooter panels like any other.
            case "magicmon":
                helpTurn.gameObject.SetActive(false);
                helpSpring.gameObject.SetActive(false);
                helpTrain.gameObject.SetActive(false);
                helpElevator.gameObject.SetActive(false);
                helpPortal.gameObject.SetActive(false);
                helpSpike.gameObject.SetActive(false);
                helpSmallMon.gameObject.SetActive(false);
                helpMagicMon.gameObject.SetActive(true);
                helpShooterMon.gameObject.SetActive(false);
                helpWeakPoison.gameObject.SetActive(false);
                helpStrongPoison.gameObject.SetActive(false);
                helpBossSkill.gameObject.SetActive(false);
                break;
            // Setting an already-active object active again has no effect, so re-selecting
            // "shootermon" leaves that panel as it is.
            case "shootermon":
                helpTurn.gameObject.SetActive(false);
                helpSpring.gameObject.SetActive(false);
                helpTrain.gameObject.SetActive(false);
                helpElevator.gameObject.SetActive(false);
                helpPortal.gameObject.SetActive(false);
                helpSpike.gameObject.SetActive(false);
                helpSmallMon.gameObject.SetActive(false);
                helpMagicMon.gameObject.SetActive(false);
                helpShooterMon.gameObject.SetActive(true);
                helpWeakPoison.gameObject.SetActive(false);
                helpStrongPoison.gameObject.SetActive(false);
                helpBossSkill.gameObject.SetActive(false);
                break;
            // The two poison panels are separate, so "weakpoison" hides helpStrongPoison.
            case "weakpoison":
                helpTurn.gameObject.SetActive(false);
                helpSpring.gameObject.SetActive(false);
                helpTrain.gameObject.SetActive(false);
                helpElevator.gameObject.SetActive(false);
                helpPortal.gameObject.SetActive(false);
                helpSpike.gameObject.SetActive(false);
                helpSmallMon.gameObject.SetActive(false);
                helpMagicMon.gameObject.SetActive(false);
                helpShooterMon.gameObject.SetActive(false);
                helpWeakPoison.gameObject.SetActive(true);
                helpStrongPoison.gameObject.SetActive(false);
                helpBossSkill.gameObject.SetActive(false);
                break;
            // Likewise, "strongpoison" hides helpWeakPoison.
            case "strongpoison":
                helpTurn.gameObject.SetActive(false);
                helpSpring.gameObject.SetActive(false);
                helpTrain.gameObject.SetActive(false);
                helpElevator.gameObject.SetActive(false);
                helpPortal.gameObject.SetActive(false);
                helpSpike.gameObject.SetActive(false);
                helpSmallMon.gameObject.SetActive(false);
                helpMagicMon.gameObject.SetActive(false);
                helpShooterMon.gameObject.SetActive(false);
                helpWeakPoison.gameObject.SetActive(false);
                helpStrongPoison.gameObject.SetActive(true);
                helpBossSkill.gameObject.SetActive(false);
                break;
            // With the last key, the boss panel is shown alone.
            case "bossskill":
                helpTurn.gameObject.SetActive(false);
                helpSpring.gameObject.SetActive(false);
                helpTrain.gameObject.SetActive(false);
                helpElevator.gameObject.SetActive(false);
                helpPortal.gameObject.SetActive(false);
                helpSpike.gameObject.SetActive(false);
                helpSmallMon.gameObject.SetActive(false);
                helpMagicMon.gameObject.SetActive(false);
                helpShooterMon.gameObject.SetActive(false);
                helpWeakPoison.gameObject.SetActive(false);
                helpStrongPoison.gameObject.SetActive(false);
                helpBossSkill.gameObject.SetActive(true);
                break;
        }
    }
    public void closeCanvas() {
        // audio is assigned only in Start, so this needs Start to have run. The sound is started
        // before the canvas is turned off.
        audio.PlayOneShot(Game._buttonSnd, 0.3f);
        this.gameObject.SetActive(false);
    }
    void Start() {
        // The AudioSource is taken from the GameManager's object once; Unity calls Start before
        // the first frame in which this component is enabled.
        audio = Game.GetComponent<AudioSource>();
    }
}
