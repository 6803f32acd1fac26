using MagneticScrollView;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The scroll view that lists the food cards: picking a card raises its selection event, as the
    /// scroll view package (not here) does.
    /// </summary>
    public class ScrollView : MonoBehaviour
    {
        public SelectionChangeEvent onSelectionChange = new SelectionChangeEvent();
    }
}
