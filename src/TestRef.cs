/*
 * Declares two empty MonoBehaviour components with no fields or behavior.
 */
using UnityEngine;

public class TestRef : MonoBehaviour
{
}

public class TestRefAlternate : MonoBehaviour
{
}
