/*
 * A component with no fields whose constructor and Main do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class Share : MonoBehaviour
{
    public Share()
    {
    }

    public virtual void Main()
    {
    }

}
