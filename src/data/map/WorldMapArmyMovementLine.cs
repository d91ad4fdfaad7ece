/*
 * Describes one army or trade carriage movement on the world map in pixel terms and chooses how to
 * draw it. A factory turns the packed start and destination tiles into pixel coordinates, a length
 * and an angle. It then picks a colour code from how the moving unit relates to the local player.
 * An army attacking a field from coordinate 0 gets a stationed chip, other armies get a row of
 * line segments along the path, and carriages get only the transform and a yellow colour. Each
 * update moves an attached helicopter effect along the straight path according to server time.
 */
using UnityEngine;
using dalbelix.components;
using dalbelix.assets;
using dalbelix.tween;
using dalbelix.data.contowner;
using dalbelix.data.map;
using dalbelix.data.model;
using System.Linq;
using dalbelix.controllers;
using dalbelix.animation.bin;
using System;
using dalbelix.animation;

namespace dalbelix.data.map
{
public class WorldMapArmyMovementLine
{

	/// <summary>
	/// Colour codes 10 to 14; subtracting COLOR_LINE_GRAY turns them into chip indices 0 to 4 in
	/// setChip.
	/// </summary>
	private const int COLOR_LINE_GRAY = 10;
	private const int COLOR_LINE_BLUE = 11;
	private const int COLOR_LINE_GREEN = 12;
	private const int COLOR_LINE_RED = 13;
	private const int COLOR_LINE_YELLOW = 14;

	public const int MOVEMENT_TYPE_ARMY = 1;
	public const int MOVEMENT_TYPE_TRADE_CARRIAGE = 2;

	public System.Collections.Generic.List<ObjectPosition> lineObjectPositions = new System.Collections.Generic.List<ObjectPosition>();
	public System.Collections.Generic.List<MapObject> lineMapObjects = new System.Collections.Generic.List<MapObject>();

	public int type;

	public Army army;
	public TradeCarriage carriage;

	public int colorType;
	public bool needHelicopter;
	public MapObject chipMO;
	public ObjectPosition chip;
	public MapEffect helicopter;

	public static Quaternion HELICOPTER_DEFAULT_ROTATION_ARMY = new Quaternion(0.2f, 0.6f, -0.2f, -0.7f);
	public static Quaternion HELICOPTER_DEFAULT_ROTATION_TRADE = new Quaternion(-0.2f, 0.7f, -0.2f, 0.7f);

	public Vector3 normVector;

	public Vector2 fromTileCoordinates;
	public Vector2 toTileCoordinates;

	public Vector2 fromCoordinates;
	public Vector2 toCoordinates;

	/// <summary>
	/// Shared by all instances: the segment candidates for setLines, replaced on every setLineColor
	/// call.
	/// </summary>
	public static System.Collections.Generic.List<MapObject> mLines =
		new System.Collections.Generic.List<MapObject>();
	/// <summary>
	/// Random offset from 0 to 20000, set by both factories.
	/// </summary>
	public long startAnimationTime;

	/// <summary>
	/// sizeX is the path length in pixels, set by setTransform.
	/// </summary>
	public float sizeX;
	/// <summary>
	/// Path angle in degrees.
	/// </summary>
	public float rotateZ;

	public int armyId;
	public long startTime;
	public long finishTime;

	/// <summary>
	/// Cached by setStationedChipColor so that isOwnerClanIdChanged can detect a clan change later.
	/// </summary>
	public int ownerClanId;

	public static WorldMapArmyMovementLine createWorldMapArmyMovementLineArmy(Army army)
	{
		WorldMapArmyMovementLine worldMapArmyMovementLine = new WorldMapArmyMovementLine();
		worldMapArmyMovementLine.type = MOVEMENT_TYPE_ARMY;
		worldMapArmyMovementLine.army = army;
		worldMapArmyMovementLine.armyId = army.Id;
		worldMapArmyMovementLine.startTime = army.MoveStart;
		worldMapArmyMovementLine.finishTime = army.MoveFinish;
		// setTransform runs first, because colour and line filling rely on the coordinates and
		// sizeX.
		worldMapArmyMovementLine.setTransform(army.LastCoordinates, army.DestCoordinates);
		// A field attack with LastCoordinates 0 counts as stationed: it gets a chip and no
		// helicopter.
		if (army.MissionType == ArmyHelper.MISSION_TYPE_ATTACK_FIELD && army.LastCoordinates == 0)
		{
			worldMapArmyMovementLine.needHelicopter = false;
			worldMapArmyMovementLine.setStationedChipColor();
			worldMapArmyMovementLine.setChip();
		}
		else
		{
			worldMapArmyMovementLine.needHelicopter = true;
			// setLineColor must run before setLines, because it refills the shared mLines that
			// setLines draws from.
			worldMapArmyMovementLine.setLineColor();
			worldMapArmyMovementLine.setLines();
		}
		worldMapArmyMovementLine.startAnimationTime = (int)(UnityEngine.Random.value * 20000f);
		return worldMapArmyMovementLine;
	}

	public static WorldMapArmyMovementLine createWorldMapArmyMovementLineCarriage(TradeCarriage carriage)
	{
		WorldMapArmyMovementLine worldMapArmyMovementLine = new WorldMapArmyMovementLine();
		// Carriages get no lines or chip here, so lineMapObjects stays empty.
		worldMapArmyMovementLine.carriage = carriage;
		worldMapArmyMovementLine.type = MOVEMENT_TYPE_TRADE_CARRIAGE;
		worldMapArmyMovementLine.startTime = carriage.MoveStart;
		worldMapArmyMovementLine.finishTime = carriage.MoveFinish;
		worldMapArmyMovementLine.colorType = COLOR_LINE_YELLOW;
		worldMapArmyMovementLine.setTransform(carriage.LastCoordinates, carriage.DestCoordinates);
		worldMapArmyMovementLine.needHelicopter = true;
		worldMapArmyMovementLine.startAnimationTime = (int)(UnityEngine.Random.value * 20000f);
		return worldMapArmyMovementLine;
	}

	public void update()
	{
		if (helicopter != null)
		{
			updateHelicopterPosition();
		}
	}

	/// <summary>
	/// Interpolates linearly. With from (0,0), to (1000,500), start 0, finish 100 and server time
	/// 40, the position is (400,200), drawn at (400,275) with z -1500. After finishTime the method
	/// returns early, leaving the helicopter where it last was.
	/// </summary>
	public void updateHelicopterPosition()
	{
		if (GameState.currentServerTime > finishTime)
		{
			return;
		}
		double totalTime = finishTime - startTime;
		double timePass = GameState.currentServerTime - startTime;
		var velocity = new Vector3();
		velocity.x = (toCoordinates.x - fromCoordinates.x) / (float)totalTime;
		velocity.y = (toCoordinates.y - fromCoordinates.y) / (float)totalTime;
		var instantPosition = new Vector3();
		instantPosition.x = fromCoordinates.x + velocity.x * (float)timePass;
		instantPosition.y = fromCoordinates.y + velocity.y * (float)timePass;
		helicopter.UpdatePosition(new Vector3(instantPosition.x, instantPosition.y + 75, -1500));
	}

	private void setChip()
	{
		// The chip index is the colour offset; for example, green 12 gives bin 2 of the chip misc
		// list.
		chipMO = MapImage.DecodeMiscObject(MapImage.MISC_MO_TYPE_CHIP, colorType - COLOR_LINE_GRAY);
	}

	public bool isOwnerClanIdChanged()
	{
		return ownerClanId != getOwnerClanId();
	}

	/// <summary>
	/// Returns the army owner's clan id only if it is the player's own clan; otherwise returns 0.
	/// </summary>
	private int getOwnerClanId()
	{
		ClanMember clanMember = ClanHelper.getClanMemberByUserId(army.UserId);
		return clanMember.Id > 0 && clanMember.ClanId == GameState.selfClanId ?
			clanMember.ClanId :
			0;
	}

	/// <summary>
	/// Own army is yellow, own clan green, a user who has attacked the player red, and anyone else
	/// blue.
	/// </summary>
	private void setStationedChipColor()
	{
		ownerClanId = getOwnerClanId();
		if (army.UserId == GameState.selfUserId)
		{
			colorType = COLOR_LINE_YELLOW;
		}
		else if (ownerClanId > 0 &&
			ownerClanId == GameState.selfClanId)
		{
			colorType = COLOR_LINE_GREEN;
		}
		else
		{
			if (dalbelix.data.model.UserExt.hadBeenAttackedByUser(GameState.selfUser, army.UserId))
			{
				colorType = COLOR_LINE_RED;
			}
			else
			{
				colorType = COLOR_LINE_BLUE;
			}
		}
	}

	private void setLines()
	{
		// normVector is the per-pixel step along the path.
		var normSize = new Vector3(GlobalMapController.getInstance().L0TilePixelWidth, GlobalMapController.getInstance().L0TilePixelHeight);
		normVector = new Vector3((toCoordinates.x - fromCoordinates.x) / sizeX, (toCoordinates.y - fromCoordinates.y) / sizeX);
		float linesSize = 0;
		// Fills the path greedily. Each step takes the last candidate in mLines whose width still
		// fits strictly under sizeX, and stops when none fits. With one 60 px segment and sizeX
		// 250, it adds four segments totalling 240 px.
		while (linesSize < sizeX)
		{
			MapObject mLine = null;
			for (int i = mLines.Count - 1; i >= 0; i--)
			{
				if (linesSize + mLines[i].PixelSize.x < sizeX)
				{
					mLine = mLines[i];
					break;
				}
			}

			if (mLine == null)
				break;

			lineMapObjects.Add(mLine);
			linesSize += mLine.PixelSize.x;
		}
	}

	private void setTransform(int fromTilePosition, int toTilePosition)
	{
		fromTileCoordinates = DALBELIXHelper.getVectorCoordinates(fromTilePosition);
		toTileCoordinates = DALBELIXHelper.getVectorCoordinates(toTilePosition);
		fromCoordinates = GlobalMapController.TileToPixel(new Vector2((int)fromTileCoordinates.x, (int)fromTileCoordinates.y));
		toCoordinates = GlobalMapController.TileToPixel(new Vector2((int)toTileCoordinates.x, (int)toTileCoordinates.y));
		// Straight-line pixel distance between the two tile centres.
		sizeX = Mathf.Sqrt((toCoordinates.x - fromCoordinates.x) * (toCoordinates.x - fromCoordinates.x) + (toCoordinates.y - fromCoordinates.y) * (toCoordinates.y - fromCoordinates.y));
		rotateZ = Mathf.Atan2(toCoordinates.y - fromCoordinates.y, toCoordinates.x - fromCoordinates.x);
		// 57.295776 is 180/π, which converts radians to degrees; a path from (0,0) to (0,100)
		// gives 90.
		rotateZ = rotateZ * 57.295776f;
	}

	/// <summary>
	/// Rules are checked in order and the first match wins, so a scouting army from the player's
	/// city is blue even when it targets another of the player's cities. Gray is kept when nothing
	/// matches.
	/// </summary>
	private void setLineColor()
	{
		var userCitiesId = CityHelper.getCitiesListByUserId(GameState.selfUserId)
			.Select(city => city.Id)
			.ToList();

		colorType = COLOR_LINE_GRAY;
		if ((army.MissionType == ArmyHelper.MISSION_TYPE_DEFENCE && (userCitiesId.Contains(army.DestCityId) || userCitiesId.Contains(army.HomeCityId))) ||
			(army.MissionType == ArmyHelper.MISSION_TYPE_ATTACK_FIELD && userCitiesId.Contains(army.DestCityId) &&
			army.UserId == GameState.selfUserId))
		{
			colorType = COLOR_LINE_GREEN;
		}
		else if (army.MissionType == ArmyHelper.MISSION_TYPE_COMEBACK && userCitiesId.Contains(army.DestCityId))
		{
			colorType = COLOR_LINE_YELLOW;
		}
		else if (army.MissionType == ArmyHelper.MISSION_TYPE_SCOUTING && userCitiesId.Contains(army.HomeCityId))
		{
			colorType = COLOR_LINE_BLUE;
		}
		else
		{
			if ((army.MissionType == ArmyHelper.MISSION_TYPE_ATTACK_HYBRIDE || army.MissionType == ArmyHelper.MISSION_TYPE_PLUNDER || army.MissionType == ArmyHelper.MISSION_TYPE_ATTACK || army.MissionType == ArmyHelper.MISSION_TYPE_REFOUND_CAMP) && userCitiesId.Contains(army.HomeCityId))
			{
				colorType = COLOR_LINE_YELLOW;
			}
			else if ((army.MissionType == ArmyHelper.MISSION_TYPE_ATTACK_HYBRIDE || army.MissionType == ArmyHelper.MISSION_TYPE_PLUNDER || army.MissionType == ArmyHelper.MISSION_TYPE_ATTACK || army.MissionType == ArmyHelper.MISSION_TYPE_ATTACK_FIELD || army.MissionType == ArmyHelper.MISSION_TYPE_REFOUND_CAMP || army.MissionType == ArmyHelper.MISSION_TYPE_SCOUTING) && userCitiesId.Contains(army.DestCityId))
			{
				colorType = COLOR_LINE_RED;
			}
			else if (army.MissionType == ArmyHelper.MISSION_TYPE_ATTACK_FIELD && userCitiesId.Contains(army.HomeCityId))
			{
				colorType = COLOR_LINE_YELLOW;
			}
			else if (army.MissionType == ArmyHelper.MISSION_TYPE_ATTACK_MONSTER && userCitiesId.Contains(army.HomeCityId))
			{
				colorType = COLOR_LINE_YELLOW;
			}
		}

		// Only index 0 of the army movement misc list becomes a segment candidate.
		mLines.Clear();
		mLines = new System.Collections.Generic.List<MapObject>();
		for (int i = 0; i < 1; i++)
		{
			mLines.Add(MapImage.DecodeMiscObject(MapImage.MISC_MO_TYPE_ARMY_MOVEMENTS, i));
		}
	}

	/// <summary>
	/// Army id or carriage id, chosen by movement type.
	/// </summary>
	public int getObjectKey()
	{
		return type == MOVEMENT_TYPE_ARMY ?
			army.Id :
			carriage.Id;
	}

	public Quaternion getDefaulthelicopterRotation()
	{
		return type == MOVEMENT_TYPE_ARMY ?
			HELICOPTER_DEFAULT_ROTATION_ARMY :
			HELICOPTER_DEFAULT_ROTATION_TRADE;
	}
}
}
