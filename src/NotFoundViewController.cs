/*
 * Declares an empty behaviour with no fields or methods.
 */
using UnityEngine;

namespace Dalnolor
{
    public class NotFoundViewController : MonoBehaviour
    {

    }
}
