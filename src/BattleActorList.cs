using System;
using System.Collections.Generic;

/// <summary>
/// A map's line-up as saved with JsonUtility; only occupied slots are listed.
/// </summary>
[Serializable]
public class BattleActorList
{
	public List<BattleActor> actors;
}
