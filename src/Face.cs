/*
 * Switches the face's sprite renderers to one of three expression assets chosen by ExpressionType.
 * Any value other than happy or excited uses the default asset.
 */
using UnityEngine;

public class Face : MonoBehaviour
{
    [Header("Assets")]
    public ExpressionSO defaultExpression;
    public ExpressionSO happyExpression;
    public ExpressionSO excitedExpression;

    [Header("References")]
    public SpriteRenderer eyeL;
    public SpriteRenderer eyeR;
    public SpriteRenderer pupilL;
    public SpriteRenderer pupilR;
    public SpriteRenderer browL;
    public SpriteRenderer browR;
    public SpriteRenderer mouth;

    public void MakeExpression(ExpressionType expressionType)
    {
        var expressionSO = expressionType == ExpressionType.happy? happyExpression: 
            expressionType == ExpressionType.excited? excitedExpression :defaultExpression;

        // Eye, brow and pupil sprites are replaced only when the asset has one. A missing sprite
        // therefore keeps whatever the previous expression showed.
        if (expressionSO.eyeL)
        {
            eyeL.sprite = expressionSO.eyeL;
        }
        
        if (expressionSO.eyeR)
        {
            eyeR.sprite = expressionSO.eyeR;
        }
   
        if (expressionSO.browL)
        {
            browL.sprite = expressionSO.browL;
        }
        
        if (expressionSO.browR)
        {
            browR.sprite = expressionSO.browR;
        }

        if (expressionSO.pupilL)
        {
            pupilL.sprite = expressionSO.pupilL;
        }
        
        if (expressionSO.pupilR)
        {
            pupilR.sprite = expressionSO.pupilR;
        }

        // The mouth is assigned unconditionally, so an asset without a mouth sprite clears it.
        mouth.sprite = expressionSO.mouth;

        // Pupil objects are shown or hidden from hasPupils, after any pupil sprite was set above.
        if (pupilL)
        {
            pupilL.gameObject.SetActive(expressionSO.hasPupils);
        }
        
        if (pupilR)
        {
            pupilR.gameObject.SetActive(expressionSO.hasPupils);
        }
    }
}
