/*
 * Queues mission notification texts and shows them one at a time. Each shown text goes on the
 * label, fires the open animation and plays a sound. Later texts wait until EndAnimNotif clears
 * the running flag and pulls the next one. Awake and OnEnable also try to resume the queue.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class MissionNotifController : MonoBehaviour {
    public Text label;

    public AudioClip missionNotifSound;

    private Animator _animator;
    private List<string> _bufferNotif;
    /// <summary>
    /// Stays true while a notification is showing, so new texts only queue.
    /// </summary>
    private bool _isRunningAnim = false;

    void Awake()
    {
        this.CheckNextNotif();
    }

    // Use this for initialization
    void Start () {
        _animator = this.GetComponent<Animator>();
        this._bufferNotif = new List<string>();
    }
    void OnEnable()
    {
        this.CheckNextNotif();
    }

    /// <summary>
    /// Notifies of mission.
    /// </summary>
    public void NotifMission(string missionDescription)
    {
        _bufferNotif.Add(missionDescription);
        this.DisplayNotif();
    }

    /// <summary>
    /// Displays the notif.
    /// </summary>
    private void DisplayNotif()
    {
        if(!this._isRunningAnim){
            this._isRunningAnim = true;
            // Oldest queued text is shown first; the caller must ensure the queue is non-empty.
            this.label.text = this._bufferNotif[0];
            this._bufferNotif.RemoveAt(0);
            this._animator.SetTrigger("MissionNotifOpen");
            Singleton<SoundManager>.Instance.PlaySound(this.missionNotifSound);
        }
    }

    /// <summary>
    /// Ends the animator notif.
    /// </summary>
    public void EndAnimNotif()
    {
        // Clearing the flag first lets CheckNextNotif show the next text, so three queued texts
        // play in order, one per animation.
        this._isRunningAnim = false;    
        CheckNextNotif();
    }

	private void CheckNextNotif()
	{
		// Awake and the first OnEnable run before Start creates the list, so it can still be null
		// here.
		if(this._bufferNotif != null &&
		   this._bufferNotif.Count > 0){
			DisplayNotif();
		}
	}


}
