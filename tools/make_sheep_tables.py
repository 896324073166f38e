# Writes the sheep game's four tabtoy tables into Resources/YJCS/TabtoyDataBaseBin/ (.bytes files).
import os
import struct

OUT_DIR = os.path.normpath(os.path.join(os.path.dirname(os.path.abspath(__file__)),
                                       "..", "Resources", "YJCS", "TabtoyDataBaseBin"))

# Layout read by src/tabtoy/DataReader.cs: magic "TBIN", int32 version, then fields.
# A field is an int32 tag, (kind << 16) + index, and its value, all little-endian.
MAGIC = b"TBIN"
VERSION = 1

KIND_INT32 = 1
KIND_INT64 = 2
KIND_FLOAT = 5
KIND_STRING = 6
KIND_STRUCT = 0xa


def tag(kind, index):
    return struct.pack("<i", (kind << 16) + index)


def int32(index, value):
    return tag(KIND_INT32, index) + struct.pack("<i", value)


def int64(index, value):
    return tag(KIND_INT64, index) + struct.pack("<q", value)


def float32(index, value):
    return tag(KIND_FLOAT, index) + struct.pack("<f", value)


def string(index, value):
    data = value.encode("utf-8")
    return tag(KIND_STRING, index) + struct.pack("<i", len(data)) + data


def record(fields):
    # Every table keeps its rows as struct fields of index 0 (tag 0xa0000).
    body = b"".join(fields)
    return tag(KIND_STRUCT, 0) + struct.pack("<i", len(body)) + body


def write_table(name, rows):
    path = os.path.join(OUT_DIR, name + ".bytes")
    with open(path, "wb") as f:
        f.write(MAGIC + struct.pack("<i", VERSION))
        for fields in rows:
            f.write(record(fields))
    print("%s: %d rows" % (path, len(rows)))


FORMS = ["StartLoadingPanel", "MainPanel", "SetPanel", "RankPanel", "HelpPanel", "SkinPanel",
         "GameStartPanel", "GameOverPanel", "KillGameOverPanel", "PlayingPanel", "PausePanel",
         "LoadingPanel", "PingLunPanel", "RevivePanel"]


def ui_path():
    # ID, Path
    return [[int64(0, 1001 + i), string(1, "YJCS/Prefabs/UI/Forms/" + form)]
            for i, form in enumerate(FORMS)]


FREE_SHEEP = [1000]
FLOCK_SHEEP = list(range(1001, 1013))
HEADS = list(range(2001, 2013))
CHARACTERS = FREE_SHEEP + FLOCK_SHEEP + HEADS


def prefab_name(character_id):
    return ("SkinPeople%d" if character_id in HEADS else "People%d") % character_id


def res_config():
    # ID, Path
    return [[int64(0, i), string(1, "YJCS/Prefabs/People/" + prefab_name(i))] for i in CHARACTERS]


# Team colours of the heads (ranked players), in head order 2001..2012.
HEAD_COLORS = ["E53935", "FB8C00", "FDD835", "43A047", "00ACC1", "1E88E5",
               "8E24AA", "EC407A", "6D4C41", "7CB342", "3949AB", "00897B"]

# Free sheep wander at 2, heads run at 4.5, and flock sheep run faster than a head so that
# they keep up with it.
FREE_SHEEP_SPEED, FREE_SHEEP_ACCELERATION = 2.0, 8.0
FLOCK_SHEEP_SPEED, FLOCK_SHEEP_ACCELERATION = 6.0, 12.0
HEAD_SPEED, HEAD_ACCELERATION = 4.5, 8.0


def player_character():
    rows = []
    for i in CHARACTERS:
        if i in HEADS:
            speed, acceleration = HEAD_SPEED, HEAD_ACCELERATION
            color = HEAD_COLORS[i - 2001]
        elif i in FLOCK_SHEEP:
            # A flock of People10xx follows head SkinPeople20xx and wears its colour.
            speed, acceleration = FLOCK_SHEEP_SPEED, FLOCK_SHEEP_ACCELERATION
            color = HEAD_COLORS[i - 1001]
        else:
            speed, acceleration = FREE_SHEEP_SPEED, FREE_SHEEP_ACCELERATION
            color = "FFFFFF"
        # ID, Name, ResID, Speed, Acceleration, IndicatorColor
        rows.append([int64(0, i), string(1, prefab_name(i)), int32(2, i),
                     float32(3, speed), float32(4, acceleration), string(5, color)])
    return rows


# 27 x 37 syllable pairs give exactly one distinct name for each of the ids 1000..1998.
FIRST = ["Ba", "Be", "Bo", "Da", "Do", "Fe", "Fi", "Ga", "Go", "Ha", "Je", "Ka", "Ko", "Lu",
         "Ma", "Mo", "Na", "No", "Pa", "Po", "Ra", "Ro", "Sa", "Ta", "To", "Va", "Zo"]
SECOND = ["bi", "bo", "da", "del", "do", "fa", "fu", "gan", "gu", "ke", "ko", "lo", "mi", "mo",
          "nar", "ni", "nu", "pi", "po", "ra", "ri", "ro", "sa", "si", "so", "ta", "ti", "to",
          "vi", "vo", "wen", "xa", "xi", "bu", "ze", "zu", "zo"]


def player_auto_name():
    names = [a + b for a in FIRST for b in SECOND]
    assert len(names) == len(set(names)) == 999
    # ID, Name
    return [[int64(0, 1000 + i), string(1, name)] for i, name in enumerate(names)]


def main():
    if not os.path.isdir(OUT_DIR):
        os.makedirs(OUT_DIR)
    write_table("DataConfig_YJCS_UIPath", ui_path())
    write_table("DataConfig_YJCS_ResConfig", res_config())
    write_table("DataConfig_YJCS_PlayerCharacter", player_character())
    write_table("DataConfig_PlayerAutoName", player_auto_name())


if __name__ == "__main__":
    main()
