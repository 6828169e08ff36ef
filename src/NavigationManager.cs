/*
 * Holds stacks keyed by name in one public dictionary.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NavigationManager
{
	public Dictionary<string, Stack> navigationStacks = new Dictionary<string, Stack>();
}
