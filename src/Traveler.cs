/*
 * Moves an object back and forth along its parent's right or up axis, reversing when ground lies
 * within a ray segment ahead. The direction is taken from the parent when the SBlock raises its
 * initialize event. A section reset restores the start position and direction. OnReset and OnTurn
 * let face and spot components react.
 */
using System;
using UnityEngine;

public class Traveler : MonoBehaviour
{
    public Vector2 direction { get; private set; }

    public bool doesMoveHorizontal;
    public float speed;
    public float lookStartDistance;
    public float lookEndDistance;
    public LayerMask groundLayer;
    public bool revertPositionOnSpawn;
    public bool changeupDirection;
    public TimeScaleResponse timeScaleResponse;

    Vector3 _startLocation;
    Vector3 _startDirection;

    public event Action OnReset;
    public event Action<Vector2> OnTurn;

    private void Awake()
    {
        _startLocation = transform.localPosition;
        
        GetComponentInParent<SBlock>().OnInitialize += HandleInitialize;
        GetComponentInParent<SBlock>().OnSectionReset += HandleReset;
    }

    private void HandleReset()
    {
        ResetMe();
    }

    void HandleInitialize()
    {
        
        // The start direction comes from the parent's orientation at initialize time, and it is
        // what ResetMe restores.
        direction = _startDirection = doesMoveHorizontal ? transform.parent.right : transform.parent.up;

        if (revertPositionOnSpawn)
        {
            ResetMe();
        }
    }

    void ResetMe()
    {
        transform.localPosition = _startLocation;
        direction = _startDirection;
        
        // With changeupDirection, the object's up follows its travel direction; otherwise it stays
        // upright.
        if (changeupDirection)
        {
            transform.up = direction;
        }
        else
        {
            transform.up = Vector2.up;                
        }
        
        if (OnReset != null) OnReset();
    }

    void FixedUpdate()
    {
        var speedVal = speed * ShotTimeManager.instance.GetDeltaTime(timeScaleResponse);
        var startVal = transform.position + (Vector3)direction * lookStartDistance;
        
        // The ray starts lookStartDistance ahead and spans to lookEndDistance. For example, values
        // of 0.2 and 0.6 check from 0.2 to 0.6 units ahead.
        var hit = Physics2D.Raycast(startVal, direction, lookEndDistance - lookStartDistance, groundLayer);
        if (hit)
        {
            direction *= -1f;
            
            if (changeupDirection)
            {
                transform.up = direction;
            }
            
            if (OnTurn != null) OnTurn(direction);
        }
        
        // The step is taken in world space, so it follows direction whatever the object's own
        // rotation is.
        transform.Translate(speedVal * direction, Space.World);
    }
}
