/*
 * A spinning obstacle that turns about its local y axis at angularSpeed degrees per second. It
 * reverses direction each time a child collider reports a trigger. On the first frame it has a
 * parent, it reads its grandparent's name and decides once whether to rotate. OnDisable clears
 * that state, so a respawned thorn reads its new placement again.
 */
using UnityEngine;
using PathologicalGames;
using EvriDor.Managers;
using EvriDor.Modules;

public class Thorn : YTDD_ItemObject
{
    public float occupiedAngleDegree = 30;
    public float angularSpeed = 5f;
    public float stopTime = 1f;
    private Quaternion startRotation;
    float endRotationYLeft;
    float endRotationYRight;
    float maxRotationY;
    bool enableRotate;
    bool inverseRotation;

    bool hasParentName;
    string groundParentName;

    private void OnEnable()
    {
    }
    void SetRotationParams()
    {
        enableRotate = true;
        inverseRotation = false;
        maxRotationY = 0;

        float groundAngle = 0;
        // The grandparent's name must be "ground_" followed by a number, and occupiedAngleDegree
        // is subtracted from that number. "ground_90" gives 60 and rotates. "ground_30" gives 0
        // and stays still, as does a name that fails to parse.
        if (float.TryParse(groundParentName.Replace("ground_", ""), out groundAngle))
        {
            maxRotationY = groundAngle - occupiedAngleDegree;
        }
        else
        {
            Debug.LogError("Transform name " + groundParentName + " format isn't correct");
        }

        if (maxRotationY == 0)
        {
            enableRotate = false;
        }
    }

    private void Update()
    {
        if (!hasParentName && transform.parent != null)
        {
            // This needs a grandparent and runs only once per enable.
            groundParentName = transform.parent.parent.name;
            SetRotationParams();
            hasParentName = true;
        }

        if (enableRotate)
        {
            if (!inverseRotation)
            {
                transform.Rotate(new Vector3(0, 1, 0) * angularSpeed * Time.deltaTime);
            }
            else
            {
                transform.Rotate(new Vector3(0, -1, 0) * angularSpeed * Time.deltaTime);
            }
        }
    }

    void InverseRotation()
    {
        inverseRotation = !inverseRotation;
    }

    private void OnDisable()
    {
        hasParentName = false;
        groundParentName = null;
    }

    public override void OnChildTriggerEnter()
    {
        InverseRotation();
    }
}
