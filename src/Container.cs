/*
 * Declares a serializable item kind inheriting ItemStats unchanged, with no members.
 */
using System;

[Serializable]
public class Container : ItemStats
{
}
