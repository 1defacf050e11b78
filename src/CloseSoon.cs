/*
 * Raises SoonItem's static closeAnim or openAnim flag; neither method clears them.
 */
using UnityEngine;

public class CloseSoon : MonoBehaviour {

	public void Close()
    {
        SoonItem.closeAnim = true;
    }

    public void Open()
    {
        SoonItem.openAnim = true;

      
    }
    
}
