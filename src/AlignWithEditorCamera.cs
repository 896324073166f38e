/*
 * Component holding two flags for aligning position and rotation.
 */
using UnityEngine;

public class AlignWithEditorCamera: MonoBehaviour
{
    public bool autoAlignPosition = true;
    public bool autoAlignRotation = true;
}
