# Writes ColorBall's level chunks Resources/CB/LV/LV_1.prefab .. LV_100.prefab (read by CB_GameCol.LoadLV).
# Each chunk holds three obstacles tagged Danger, each with a MeshRenderer, a collider and a Rigidbody; their
# kinds (standing, or a ColorBall_CubeMoveCol MoveType) and lanes turn with the chunk number.
import json
import os

OUT_DIR = os.path.normpath(os.path.join(os.path.dirname(os.path.abspath(__file__)),
                                       "..", "Resources", "CB", "LV"))

# None: a standing block without ColorBall_CubeMoveCol.
KINDS = [None, "transform", "rotate", "fall", "touMing", "changeColor"]
LANES = [-3, 0, 3]


def obstacle(n, j):
    components = [
        {"type": "Transform", "fields": {"localPosition": {"x": LANES[(n + j) % 3], "y": 0.5, "z": 5 + 6 * j}}},
        {"type": "MeshRenderer", "fields": {"material": "res:CB/Materials/Cube"}},
        {"type": "BoxCollider"},
        {"type": "Rigidbody"},
    ]
    kind = KINDS[(n - 1 + 2 * j) % len(KINDS)]
    if kind is not None:
        components.append({"type": "ColorBall_CubeMoveCol", "fields": {"moveType": kind}})
    return {"name": "Cube" + str(j), "tag": "Danger", "components": components}


def main():
    os.makedirs(OUT_DIR, exist_ok=True)
    for n in range(1, 101):
        chunk = {"name": "LV_" + str(n), "children": [obstacle(n, j) for j in range(3)]}
        with open(os.path.join(OUT_DIR, "LV_%d.prefab" % n), "w", encoding="utf-8") as f:
            json.dump(chunk, f, indent=1)
            f.write("\n")


if __name__ == "__main__":
    main()
