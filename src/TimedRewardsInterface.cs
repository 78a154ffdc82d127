using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The timed free-coin claim on the defeat canvas and the victory free-coin button. A claim is
/// allowed at once; after one, the next waits interval seconds (game time). btnClaim is
/// interactable exactly while canClaim is true.
/// </summary>
public class TimedRewardsInterface : MonoBehaviour {

	public Button btnClaim;
	public bool canClaim = true;
	public float interval = 30f;		// seconds between two claims

	float nextClaimTime = 0f;

	void OnEnable() {
		refreshState();
	}

	void Update() {
		refreshState();
	}

	public void OnClaimClick() {
		if (!canClaim)
			return;
		nextClaimTime = Time.time + interval;
		refreshState();
	}

	void refreshState() {
		canClaim = Time.time >= nextClaimTime;
		if (btnClaim != null)
			btnClaim.interactable = canClaim;
	}
}
