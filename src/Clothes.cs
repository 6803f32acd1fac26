/*
 * Defines a serializable item kind that adds nothing to ItemStats.
 */
using System;

[Serializable]
public class Clothes : ItemStats
{
  public Clothes()
  {

  }
}
