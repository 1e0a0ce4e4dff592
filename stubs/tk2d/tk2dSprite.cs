// Stand-in for the tk2d sprite toolkit: a static sprite of the shared collection.
using UnityEngine;

public class tk2dSprite : tk2dBaseSprite {
}
