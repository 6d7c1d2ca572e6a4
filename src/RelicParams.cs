/*
 * Asset storing a list of RelicStruct entries, created from the editor's asset menu.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Relic params.
/// </summary>
[CreateAssetMenu(fileName = "RelicParams", menuName = "Sky Dance/Create RelicParam List")]
public class RelicParams : ScriptableObject
{
    public RelicStruct[] _listParams;
}
