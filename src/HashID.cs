/*
 * Converts the first seven names in HashStrings into Animator hash IDs at Start, storing each in
 * the same index of HashId.
 */
using UnityEngine;

public class HashID : MonoBehaviour 
{
    public string[] HashStrings;
    public int[] HashId;

	void Start () 
    {
        // Both arrays need at least seven elements before Start runs; any entries past index 6 are
        // left untouched.
        HashId[0] = Animator.StringToHash(HashStrings[0]);
        HashId[1] = Animator.StringToHash(HashStrings[1]);
        HashId[2] = Animator.StringToHash(HashStrings[2]);
        HashId[3] = Animator.StringToHash(HashStrings[3]);
        HashId[4] = Animator.StringToHash(HashStrings[4]);
        HashId[5] = Animator.StringToHash(HashStrings[5]);
        HashId[6] = Animator.StringToHash(HashStrings[6]);

	}
}
