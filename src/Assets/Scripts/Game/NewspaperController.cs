/*
 * Holds the Text that ReportController fills with the generated headline.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewspaperController : MonoBehaviour
{
    public Text headline;
}
