/*
 * Asset holding the sprites for one facial expression and whether pupils are shown. Face reads it
 * when the expression changes.
 */
using UnityEngine;

[ExecuteInEditMode]
[CreateAssetMenu(fileName = "Expression", menuName = "SO/ExpressionSO")]
public class ExpressionSO : ScriptableObject
{
    public Sprite eyeL;
    public Sprite eyeR;
    public Sprite pupilL;
    public Sprite pupilR;
    public Sprite browL;
    public Sprite browR;
    public Sprite mouth;
    public bool hasPupils;
}
