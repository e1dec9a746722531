using UnityEngine;

public class TeleportButton : Interactable
{
    public GameObject teleporter;
    public GameObject teleporter2;
    /// <summary>
    /// Fires both linked pads together on each press, with no open or closed state kept.
    /// </summary>
    public override void interact()
    {
        print("YEEET");
        teleporter.GetComponent<Telepad>().teleport();
        teleporter2.GetComponent<Telepad>().teleport();
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
