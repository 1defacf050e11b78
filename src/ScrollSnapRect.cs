/*
 * The house-style pager: _currentPage is the chosen style, 0 to 4, moved by the next and previous
 * buttons.
 */
using UnityEngine;

public class ScrollSnapRect : MonoBehaviour {

    public static int _currentPage;
    public int pageCount = 5;

    public void NextScreen()
    {
        if (_currentPage < pageCount - 1)
        {
            _currentPage++;
        }
    }

    public void PreviousScreen()
    {
        if (_currentPage > 0)
        {
            _currentPage--;
        }
    }
}
