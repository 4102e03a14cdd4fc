using UnityEngine;

public class Test : MonoBehaviour {

	// Use this for initialization
    public byte id;
    void Start()
    {
        Debug.LogError(gameObject.name);
    }
	
	// Update is called once per frame
	void Update () 
    {
        // Pressing W sends the same door request as TestButton, using this id.
        if (Input.GetKeyDown(KeyCode.W))
        {

            RequestFactory.SendDoorsRequest(id);
        }
	}

    void TestButton() 
    {
        RequestFactory.SendDoorsRequest(id);
    }
}
