/*
 * Turns mouse input into edits of the current LevelSection. Each frame it converts the mouse
 * position to world space. If that point hits the canvas layer and the left button is held, it
 * runs _UpdateAction, which SetState and SetBlockType choose: place the selected block type, or
 * erase blocks or water. Placement snaps to the centre of a unit cell and skips occupied cells.
 * Start and end tiles are unique, so placing one removes the previous one. Enabling and disabling
 * raise OnEditMode, and OnNewSection keeps _section current.
 */
using UnityEngine;

public class LevelEditor : MonoBehaviour
{
  public static event System.Action<bool> OnEditMode;
  public static event System.Action<float> OnRotate;
  /// <summary>
  /// erase removes blocks found on blockLayer, block places the selected type, and eraseWater
  /// removes colliders on waterLayer.
  /// </summary>
  public enum State
  {
    erase,
    block,
    eraseWater
  }

  public static LevelEditor instance;
  public LevelGenerator levelGenerator;
  public LayerMask blockLayer;
  public LayerMask waterLayer;
  public LayerMask groundLayer;
  public LayerMask canvasLayer;

  State _state;
  BlockType _selectedBlockType;
  /// <summary>
  /// The action run while the mouse is held. SetState and SetBlockType both overwrite it, so the
  /// last call decides.
  /// </summary>
  System.Action _UpdateAction;
  Vector2 _worldPos;
  float _rotation = 0f;
  LevelSection _section;

  void Awake()
  {
    instance = this;
    // Block type is set before state, so the editor starts out placing regular blocks.
    SetBlockType(BlockType.regular);
    SetState(State.block);
    LevelGenerator.OnNewSection += HandleNewSection;
  }
  void OnDestroy()
  {
    LevelGenerator.OnNewSection -= HandleNewSection;
  }
  void HandleNewSection(LevelSection newSection)
  {
    _section = newSection;
  }


  void OnEnable()
  {
    OnEditMode?.Invoke(true);
  }

  void OnDisable()
  {
    OnEditMode?.Invoke(false);
  }

  void Update()
  {
    _worldPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

    // Points with no collider on canvasLayer are ignored, for erasing as well as placing.
    if (!CheckCanvas(_worldPos))
      return;

    // Runs every frame the button is held, so dragging paints or erases along the path. The
    // overlap checks stop a cell from being filled twice.
    if (Input.GetMouseButton(0) && _UpdateAction != null)
      _UpdateAction();
  }

  public void SetState(State newState)
  {
    _state = newState;
    Debug.Log("state: " + newState);
    switch (_state)
    {
      case State.block:
        // Returning to block state reapplies the stored block type, so its placement action
        // replaces any erase action.
        SetBlockType(_selectedBlockType);
        break;
      case State.erase:
        _UpdateAction = RemoveBlockUpdate;
        break;
      case State.eraseWater:
        _UpdateAction = RemoveWaterUpdate;
        break;
      default:
        break;
    }
  }

  public void SetBlockType(BlockType newBlockType)
  {
    _selectedBlockType = newBlockType;
    Debug.Log("blockType: " + newBlockType);
    // Water and current share the water placement path. Any unlisted type falls back to
    // PlaceUpdate, which places the selected type through the regular overlap check.
    switch (_selectedBlockType)
    {
      case BlockType.regular:
        _UpdateAction = PlaceRegularUpdate;
        break;
      case BlockType.deadly:
        _UpdateAction = PlaceDeadlyUpdate;
        break;
      case BlockType.start:
        _UpdateAction = PlaceStartUpdate;
        break;
      case BlockType.end:
        _UpdateAction = PlaceEndUpdate;
        break;
      case BlockType.valuable:
        _UpdateAction = PlaceValuableUpdate;
        break;
      case BlockType.power:
        _UpdateAction = PlacePowerUpdate;
        break;
      case BlockType.pinwheel:
        _UpdateAction = PlacePinwheelUpdate;
        break;
      case BlockType.deadlyTravel:
        _UpdateAction = PlaceDeadlyTravelUpdate;
        break;
      case BlockType.key:
        _UpdateAction = PlaceKeyUpdate;
        break;
      case BlockType.keyBlock:
        _UpdateAction = PlaceKeyBlockUpdate;
        break;
      case BlockType.vanishBlock:
        _UpdateAction = PlaceVanishBlockUpdate;
        break;
      case BlockType.upBlock:
        _UpdateAction = PlaceUpBlockUpdate;
        break;
      case BlockType.water:
      case BlockType.current:
        _UpdateAction = PlaceWaterUpdate;
        break;
      default:
        _UpdateAction = PlaceUpdate;
        break;
    }
  }

  public void Rotate90()
  {
    // Steps by -90, so the angle cycles 0 → -90 → -180 → -270 → 0, because -360 % 360 is 0 in C#.
    // The value stays within (-360, 0].
    SetRotation((_rotation - 90f) % 360f);
  }
  public void SaveToFile()
  {
    _section.blueprint.SaveToFile();
  }

  /// <summary>
  /// Tears down the current section, steps CurrentLevel forward or back, then builds the section
  /// for the new level.
  /// </summary>
  public void SwitchLevel(bool doIncrement)
  {
    levelGenerator.RemoveCurrentSection();
    if (doIncrement)
      CurrentLevel.NextLevel();
    else
      CurrentLevel.PreviousLevel();
    levelGenerator.BuildCurrentSection();
  }

  void SetRotation(float angle)
  {
    _rotation = angle;
    OnRotate?.Invoke(angle);
  }

  /// <summary>
  /// Each check returns the collider at the point on one layer mask, or null; callers treat the
  /// result as a bool.
  /// </summary>
  Collider2D CheckOverlap(Vector2 worldPosition)
  {
    return Physics2D.OverlapPoint(worldPosition, blockLayer);
  }
  Collider2D CheckOverlapWater(Vector2 worldPosition)
  {
    return Physics2D.OverlapPoint(worldPosition, waterLayer);
  }
  Collider2D CheckOverlapGround(Vector2 worldPosition)
  {
    return Physics2D.OverlapPoint(worldPosition, groundLayer);
  }
  Collider2D CheckCanvas(Vector2 worldPosition)
  {
    return Physics2D.OverlapPoint(worldPosition, canvasLayer);
  }

  /// <summary>
  /// Overlap is tested at the raw mouse point before snapping. Snapping then moves to the cell
  /// centre: x 2.3 becomes 2.5, and x -0.2 becomes -0.5.
  /// </summary>
  void PlaceBlock(BlockType type)
  {
    if (CheckOverlap(_worldPos))
      return;

    _worldPos.x = Mathf.Floor(_worldPos.x) + .5f;
    _worldPos.y = Mathf.Floor(_worldPos.y) + .5f;
    _section.AddBlock(type, _worldPos, _rotation);
  }
  /// <summary>
  /// Water-type placement checks the water and ground layers instead of blockLayer.
  /// </summary>
  void PlaceBlockWater(BlockType type)
  {
    if (CheckOverlapWater(_worldPos) || CheckOverlapGround(_worldPos))
      return;

    _worldPos.x = Mathf.Floor(_worldPos.x) + .5f;
    _worldPos.y = Mathf.Floor(_worldPos.y) + .5f;
    _section.AddBlock(type, _worldPos, _rotation);
  }

  void PlaceRegularUpdate()
  {
    PlaceBlock(BlockType.regular);
  }
  void PlaceDeadlyUpdate()
  {
    PlaceBlock(BlockType.deadly);
  }
  void PlaceStartUpdate()
  {
    // At most one start tile is kept: any existing one is removed from currentSection before the
    // new one is placed.
    TileData other = _section.blueprint.GetTileOfType(BlockType.start);
    if (other != null)
    {
      levelGenerator.currentSection.RemoveBlock(other);
    }
    PlaceBlock(BlockType.start);
  }
  void PlaceEndUpdate()
  {
    // Same single-tile rule for the end tile.
    TileData other = _section.blueprint.GetTileOfType(BlockType.end);
    if (other != null)
    {
      levelGenerator.currentSection.RemoveBlock(other);
    }
    PlaceBlock(BlockType.end);
  }
  void PlacePowerUpdate()
  {
    PlaceBlock(BlockType.power);
  }
  void PlaceValuableUpdate()
  {
    PlaceBlock(BlockType.valuable);
  }

  void RemoveBlockUpdate()
  {
    Collider2D overlap = CheckOverlap(_worldPos);
    if (overlap)
    {
      // The hit collider may belong to a child of the block, so when it has no SBlock the parent's
      // SBlock is used.
      SBlock overlapSBlock = overlap.GetComponent<SBlock>();
      if (!overlapSBlock)
        overlapSBlock = overlap.transform.parent.GetComponent<SBlock>();
      levelGenerator.currentSection.RemoveBlock(overlapSBlock);
    }
  }
  void RemoveWaterUpdate()
  {
    Collider2D overlap = CheckOverlapWater(_worldPos);
    if (overlap)
    {
      SBlock overlapSBlock = overlap.GetComponent<SBlock>();
      if (!overlapSBlock)
        overlapSBlock = overlap.transform.parent.GetComponent<SBlock>();
      levelGenerator.currentSection.RemoveBlock(overlapSBlock);
    }
  }

  void PlacePinwheelUpdate()
  {
    PlaceBlock(BlockType.pinwheel);
  }
  void PlaceDeadlyTravelUpdate()
  {
    PlaceBlock(BlockType.deadlyTravel);
  }
  void PlaceKeyUpdate()
  {
    PlaceBlock(BlockType.key);
  }
  void PlaceKeyBlockUpdate()
  {
    PlaceBlock(BlockType.keyBlock);
  }
  void PlaceVanishBlockUpdate()
  {
    PlaceBlock(BlockType.vanishBlock);
  }
  void PlaceUpBlockUpdate()
  {
    PlaceBlock(BlockType.upBlock);
  }
  void PlaceWaterUpdate()
  {
    // Places whichever of water or current is selected.
    PlaceBlockWater(_selectedBlockType);
  }
  void PlaceUpdate()
  {
    PlaceBlock(_selectedBlockType);
  }
}
