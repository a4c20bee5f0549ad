/*
 * Serializable filter that fitness rules use to decide which tiles count: a list of accepted tile
 * type names, plus flags asking for unique tiles only and for forced climbing.
 */
using System.Collections.Generic;
using System;

[Serializable]
public class TileFilterData {
	public bool uniqueObjects;
	public bool forceClimb;
	public List<string> tileTypes = new List<string> ();

	/**
	 * Only tiles of a listed type pass the filter
	 */
	public bool TestTile( TileObject tileObject ) {
		if ( !tileTypes.Contains( tileObject.GetRealType() ) ) {
			return false;
		}
		return true;
	}

	public override string ToString() {
		string joined = string.Join( " ", tileTypes.ToArray() );
		return joined;
	}
}
