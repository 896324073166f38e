/*
 * Popup text that grows and rises for half a second and is then destroyed.
 */
using UnityEngine;
using UnityEngine.UI;

public class scoreTxtCtrl : MonoBehaviour
{

    private float scaleSpeed = 3f;
    public float speed = 650f;
    private float total;


    // Use this for initialization
    void Start()
    {
        DestroyObject(gameObject, 0.5f);
    }

    // Update is called once per frame
    void Update()
    {
        total += Time.deltaTime;
        // Scale is 3 × elapsed time, which gives 1.5 at 0.5 s; z stays 0.
        transform.localScale = new Vector3(scaleSpeed * total, scaleSpeed * total, 0);
        transform.Translate(Vector3.up * Time.deltaTime * speed);
    }

}
