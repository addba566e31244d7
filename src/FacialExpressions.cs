/*
 * Shows one face by hiding all five expression objects, showing the one whose name matches, and
 * recording the requested name.
 */
using UnityEngine;

public class FacialExpressions : MonoBehaviour
{
    [SerializeField] private GameObject normal;
    [SerializeField] private GameObject smile;
    [SerializeField] private GameObject worried;
    [SerializeField] private GameObject mad;
    [SerializeField] private GameObject surprised;


    [Header("Expression Set")]
    [SerializeField] private string currentExpression;

    public void ChangeFacialExpression(string newExpression) {
        
        // disable all expressions at the beginning
        normal.SetActive(false);    
        smile.SetActive(false);
        worried.SetActive(false);
        mad.SetActive(false);
        surprised.SetActive(false);


        //set all expressions 
        if (newExpression == "normal") {
            normal.SetActive(true);
        }

        if (newExpression == "smile") {
            smile.SetActive(true);
        }

        if (newExpression == "worried") {
            worried.SetActive(true);
        }

        if (newExpression == "mad") {
            mad.SetActive(true);
        }

        if (newExpression == "surprised") {
            surprised.SetActive(true);
        }
        
        // set the current expression
        currentExpression = newExpression;
    }
    
}
