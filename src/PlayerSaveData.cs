/*
 * Holds a Vector3's three floats in a serializable class with implicit conversions both ways, and
 * groups them with health, satiety and radiation values for saving.
 */
using UnityEngine;

[System.Serializable]
public class MyVector3
{
    public float x;
    public float y;
    public float z;

    public MyVector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static implicit operator MyVector3(Vector3 v3)
    {
        return new MyVector3(v3.x, v3.y, v3.z);
    }

    public static implicit operator Vector3 (MyVector3 vec3)
    {
        return new Vector3(vec3.x, vec3.y, vec3.z);
    }
}

/// <summary>
/// Marked serializable so its fields can be written out.
/// </summary>
[System.Serializable]
public class PlayerSaveData
{
    public MyVector3 PlayerPosition;
    public MyVector3 PlayerRotation;
    public float PlayerHP;
    public float PlayerSatiety;
    public float PlayerRadiation;

    public PlayerSaveData ()
    {
    }	
}
