/*
 * Destroys its game object Lifetime seconds after the component starts; the empty Update does
 * nothing.
 */
using UnityEngine;

public class DestoryInTime : MonoBehaviour
{

    public float Lifetime;

    // Use this for initialization
    void Start()
    {

        Object.Destroy(gameObject, Lifetime);

    }

    void Update()
    {

    }
}
