/*
 * Subclass that adds nothing, so it has the same four default stats and action handlers as
 * Attributes.
 */
using UnityEngine;

namespace Framework.StatSystem
{
    public class NullAttributes : Attributes
    {

    }
}
