/*
 * A MonoBehaviour with no members; the boot scene adds it under UI.
 */
using UnityEngine;

public class HonorMenu : MonoBehaviour {
}
