using UnityEngine;

public class DiBanDestory : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnCollisionEnter(Collision collision)
    {
        //kill it
        Destroy(collision.gameObject);
    }
}
