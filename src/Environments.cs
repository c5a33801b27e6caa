using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// List of all environments.
/// </summary>
public enum Environments
{
    /// <summary>
    /// Town is value 0 and the default; add new members after it.
    /// </summary>
    Town,
}
