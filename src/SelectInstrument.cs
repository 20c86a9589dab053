using UnityEngine;

/// <summary>Tool selection; the scripts call nothing of it</summary>
public class SelectInstrument : MonoBehaviour
{
}
