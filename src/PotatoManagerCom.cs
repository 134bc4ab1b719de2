/*
 * Runs an NPC figure's idle animations and emoji. Global events switch it between a random idle
 * clip with an emoji and the default idle; InitEvt adds those listeners, and OnDestroy or
 * DestroyEvts removes them. Its lock state comes from the manager model given to Init, and its
 * board view shows only while that manager is unlocked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class PotatoManagerCom : BasePotatoManagerCom
{
    private string idle_anim1 = "idle_anim1";

    private string idle_anim2 = "idle_anim2";

    private string idle_anim3 = "idle_anim3";

    private string[] randomAnims;

    private string idle_default = "idle";

    public GameObject currentMesh;

    public List<GameObject> meshes;

    public NavMeshAgent agent;

    public Animation anim;

    public EmojiCom emojiCom;

    public string Name;

    public GameObject bg;

    public GameObject bubble;

    public GameObject coolingMachine;

    public GameObject canvasView;

    public bool isLock => manager == null || !manager.IsUnlocked();

    private void Start()
    {
        // The array is built in Start, so PlayRandomAnim needs Start to have run.
        randomAnims = new string[] { idle_anim1, idle_anim2, idle_anim3 };
    }

    public void PlayRandomAnim()
    {
        // The int overload Random.Range(0, 3) gives 0, 1 or 2, one of the three clips. StopAll
        // stops any other clip first.
        anim.Play(randomAnims[Random.Range(0, 3)], PlayMode.StopAll);
        emojiCom.PlayRandomEmoji();
    }

    public void PlayIdleAnim()
    {
        anim.Play(idle_default, PlayMode.StopAll);
        // Only the emoji loop stops; an emoji that is already playing runs on.
        emojiCom.StopLoopRandomEmoji();
    }

    private void OnDestroy()
    {
        AppEntry.Evt.RemoveListener(Events.NpcPlayRandomAnim, PlayRandomAnim);
        AppEntry.Evt.RemoveListener(Events.NpcPlayIdleAnim, PlayIdleAnim);
    }

    public void InitEvt()
    {
        AppEntry.Evt.AddListener(Events.NpcPlayRandomAnim, PlayRandomAnim);
        AppEntry.Evt.AddListener(Events.NpcPlayIdleAnim, PlayIdleAnim);
    }

    public void DestroyEvts()
    {
        OnDestroy();
    }

    /// <summary>
    /// The chapter's manager of this group; the figure is locked until it is unlocked.
    /// </summary>
    public void Init(ManagerModel m)
    {
        // Setting this model changes isLock, which UpdateCanvasView reads.
        manager = m;
        Init(Name);
    }

    /// <summary>
    /// The warehouse figure's board of warehouse props shows while its manager is unlocked.
    /// </summary>
    public void UpdateCanvasView()
    {
        canvasView.SetActive(!isLock);
    }

    public void ChangeWareHousePropsView()
    {
        UpdateCanvasView();
    }

    public void HideCoolingMachine()
    {
        coolingMachine.SetActive(false);
    }

    public void ShowBubble()
    {
        bubble.SetActive(true);
    }

    public void Init(string meshName)
    {
        // emojiCom is replaced with the EmojiCom on this same object.
        emojiCom = GetComponent<EmojiCom>();
    }
}
