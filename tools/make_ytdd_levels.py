# Writes the tower game's classic levels 6..81 into Resources/YTDD/Level.csv (read by YTDD_DataManager, built by
# YTDD_TerrainManager.CreateLevel). The header rows, levels 1-5 and the story rows stay as they are. Each written
# level takes its floors (grounds, their turns, props and obstacles) from the floors of levels 1-5, ends on the
# full ground 12, has fog under every third floor and one floor more every ten levels.
import os
import random

PATH = os.path.normpath(os.path.join(os.path.dirname(os.path.abspath(__file__)),
                                     "..", "Resources", "YTDD", "Level.csv"))

FIRST, LAST = 6, 81
# Columns of a floor's grounds, their turns, props and obstacles; the event column stays empty.
GROUND, TURN, PROP, OBSTACLE = 4, 5, 7, 8


def floors(row):
    # The floors of a kept level but its last, each as (ground, turn, prop, obstacle).
    cells = row.split(",")
    return zip(*(cells[c].split("|")[:-1] for c in (GROUND, TURN, PROP, OBSTACLE)))


def level(n, kinds, rng):
    amount = 12 + (n - FIRST) // 10
    picked = [rng.choice(kinds) for _ in range(amount - 1)] + [("12", "0", "", "")]
    ground, turn, prop, obstacle = ("|".join(f[k] for f in picked) for k in range(4))
    fog = "|".join("1" if i % 3 == 2 else "0" for i in range(amount))
    background = "gamepage_background%d" % ((n - 1) % 3 + 1)
    return ",".join([str(n), "1", background, str(amount), ground, turn, "", prop, obstacle, fog])


def main():
    with open(PATH, encoding="utf-8", newline="") as f:
        lines = f.read().split("\n")[:-1]
    head, rows = lines[:3], lines[3:]
    kept = [r for r in rows if r.split(",")[0].isdigit() and int(r.split(",")[0]) < FIRST]
    story = [r for r in rows if not r.split(",")[0].isdigit()]
    kinds = []
    for row in kept:
        kinds += [f for f in floors(row) if f not in kinds]
    rng = random.Random(LAST)
    written = [level(n, kinds, rng) for n in range(FIRST, LAST + 1)]
    with open(PATH, "w", encoding="utf-8", newline="") as f:
        f.write("\n".join(head + kept + written + story) + "\n")


if __name__ == "__main__":
    main()
