/*
 * Turns a floor tile of type 5 into a teleport that points at another floor tile. serialize writes
 * the target's local x and y as two shorts after the base data, or short.MinValue twice when there
 * is none; deserialize reads the pair back and looks it up in LevelConstructorBehaviour's plansza.
 * In the editor, touching another floor tile sets the target, redraws the line gizmo and marks the
 * level modified.
 */
using UnityEngine;
using System.IO;

public class TeleportBehaviour:FloorBehaviour
{
	Renderer r;
	public Transform destination;
	public GameObject lineRendererPrefab;
	GameObject lineToDestination;
	
	void Start ()
	{
	}
	
	override public byte TileType
	{
		get
		{
			return 5;
		}
	}

	override public void serialize( BinaryWriter bw )
	{
		base.serialize( bw );
		if( destination != null )
		{
			// FloorToInt rounds down before the cast, so a local x of 2.7 is written as 2 and -0.5
			// as -1.
			bw.Write( (short)Mathf.FloorToInt( destination.localPosition.x ) );
			bw.Write( (short)Mathf.FloorToInt( destination.localPosition.y ) );
		} else {
			bw.Write( short.MinValue );
			bw.Write( short.MinValue );
		}
	}

	override public void deserialize( BinaryReader br )
	{
		base.deserialize( br );
		IntPair p = new IntPair( br.ReadInt16(), br.ReadInt16() );
		// Without a tile at the read position, the destination ends up null, which is what the
		// short.MinValue pair usually produces.
		if( LevelConstructorBehaviour.instance.plansza.ContainsKey( p ) )
		{
			destination = LevelConstructorBehaviour.instance.plansza[p].transform;
		}
		else
		{
			destination = null;
		}
	}


	override public void setActiveSelectionGizmos( bool active )
	{
		// Any earlier line is hidden and dropped first, so reselecting never leaves two lines
		// visible.
		if( lineToDestination )
		{
			lineToDestination.SetActive( false );
			lineToDestination = null;
		}
		if( active )
		{
			if( destination )
			{
				lineToDestination = lineRendererPrefab.GetComponent<LineRendererBehaviour>().InstantiateMe( this.transform.position, destination.position );
			}
			LevelEditorGUIBehaviour.instance.txtTooltip.text = TS.T(TS.ID.LVLEDT_CONFTELEPORT );
		}
	}

	override public void handleTouchEnded( Vector2 p1, Vector2 p2, TouchPhase phase1, TouchPhase phase2 )
	{
		IntPair pos = LevelEditorGUIBehaviour.TouchPositionToTilePosition( p1 );
		if( LevelConstructorBehaviour.instance.plansza.ContainsKey( pos ) )
		{
			FloorBehaviour fb = LevelConstructorBehaviour.instance.plansza[pos].GetComponent<FloorBehaviour>();
			// Touching a tile without a FloorBehaviour, or this teleport itself, only plays the
			// error sound.
			if( fb == null || fb == this )
			{
				LevelEditorGUIBehaviour.instance.sndError.Play();
			}
			else
			{
				LevelEditorGUIBehaviour.instance.sndClick.Play();
				destination = fb.transform;
				setActiveSelectionGizmos( true );
				LevelEditorGUIBehaviour.instance.wasModified = true;
			}
		}
	}
}
