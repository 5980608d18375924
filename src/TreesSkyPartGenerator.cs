/*
 * Extends the scenery upward by cloning the top scenery part one step higher when a knife thrust
 * lands close enough below it. Each clone's children are then mirrored at random.
 */
using UnityEngine;

public class TreesSkyPartGenerator : MonoBehaviour
{
    [SerializeField] private Transform generatePart;
    [SerializeField] private float generateStartOffset;
    [SerializeField] private float generateStepOffset;

    private float realPosOffsetY;

    private void OnEnable()
    {
        EventManager.onKnifeThrusted += CheckPart;
        // realPosOffsetY is the world Y of the newest part's first child. For example, with that
        // child at 100 and generateStartOffset 30, a thrust at y 71 triggers a clone.
        realPosOffsetY = generatePart.GetChild(0).position.y;
    }

    private void OnDisable()
    {
        EventManager.onKnifeThrusted -= CheckPart;
    }

    private void CheckPart(Vector3 pos, bool newThrust)
    {
        if (pos.y + generateStartOffset > realPosOffsetY)
        {
            // generatePart is replaced by its own clone, so the next clone stacks on this one.
            // Each thrust adds at most one part.
            generatePart = Instantiate(generatePart, new Vector3(generatePart.position.x, generatePart.position.y + generateStepOffset, generatePart.position.z), Quaternion.identity, generatePart.parent);

            realPosOffsetY = generatePart.GetChild(0).position.y;

            foreach (Transform child in generatePart)
            {
                // Negating the x scale with even odds mirrors the child horizontally.
                int rand = Random.Range(0, 2) == 0 ? 1 : -1;
                child.localScale = new Vector3(child.localScale.x * rand, child.localScale.y, child.localScale.z);
            }
        }
    }

}
