/*
 * Declares a GameObj subtype that adds no members of its own.
 */
using UnityEngine;

public class BodyPart : GameObj
{
}
