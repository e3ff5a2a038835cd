#!/usr/bin/env python3
"""Writes the data bundle: Assets/StreamingAssets/Android/data/<name>.bytes, one file per table that
bundle_loader.attach_to_dataManager loads, in the layout each table's RData.Deserialize reads through
streamCutter (little-endian; a table starts with an int row count unless its class says otherwise;
strings are UTF-16, fixed width `getString(n)` padded with spaces). gift.bytes is read by GiftMgr.LoadFile
through ByteArrayBuffer (ushort count, UTF-8 strings with a ushort length).

Run: python3 tools/make_data.py   (from anywhere; writes beside the other bundle folders)

What each file holds (made-up values):
  equip_main          items: bodies 1010001-1010003 (occupation 1-3, tank 1001-1003), guns 1020001-1020003 and
                      1020011 (better, Lv5, occ 1), parts 1030001..1100001 (kinds 3-10, any occupation) and
                      1060011 (Lv 12), enchant stone 2010001, boss ticket 2010002, supply box 2020001, skill
                      scroll 2024000, drill items 2010003-2010005, elite shard 2011013, gems 2050101-2050104 /
                      2050201-2050204 (items, kind 11), skill books 2101001/2101002 (skill 1001 Lv1/2),
                      2102001/2102002 (skill 1002 Lv1/2), currency icons
                      2031001 gold, 2031003 reputation, 2031006 fashion stone, 2031007 honor, 3000001 diamonds
  equip_para          Lv and main attributes of every equipment above (Lv 1, 1020011 Lv 5, 1060011 Lv 12)
  buff_main           buffs 1-3
  skill_main          skills 1000 (basic shot, all), 1001/1002 (occ 1, Lv 1/5), 2001/2002 (occ 2), 3001/3002 (occ 3)
  map_main            map points 101-104 (area 1) and 201-202 (area 2): name, enemy Lv, ground, BGM, reward ratio
  map_mission         areas 1 (missions 101-104, one city) and 2 (missions 201-202)
  mob_main            mobs 10001-10004 (area 1), 10005-10006 (area 2), bosses 10101, 10201
  map_mob             mobs of each map point 101-104, 201-202
  reward_main         drop tables 1-2
  char_grow           levels 1-30: exp to next level (100*Lv*Lv), a skill slot at Lv 1, 5, 10, 15, 20, 25 per occupation
  base_main           every id the code reads by constant (100-126, 201-242, 300-308, 400-412, 500-521)
  enchent_grow        enchant levels 0-10 (level 0 = none)
  enchent_cost        enchant stones per colour for every equipment
  elit_main           elite buffs of equipment kinds 1-10
  inherit_cost        rows 1-3 (ids only; the table is loaded, never queried)
  eqslot_main         gem levels 1-2 (gems of 4 kinds each; level 1 upgrades for 1000 gold and one more gem)
  modify_main         reform effects of equipment kinds 1-10 (fixed 10 rows), then effects 1-6 by level 1-5
  mercenary_main      mercenaries 1-6 (occupations 1,2,3,1,2,3; open at Lv 15,20,25,30,35,40)
  uihelp_main         help of UI_Equip, UI_Mercenary(Clone) (the page's object name)
  item_function       item buttons of 2010001, 2010002 (use), 2020001 (open x1/x10), 2024000, 2101001 (learn),
                      2011013 (make elite, break down), the gems (upgrade)
  spirit_main         spirit ranks 1-8 (from Lv 20), star bonuses at ranks 2, 4, 6, 8
  confidential_main   special stages 1-3 (grade 1), 4 (grade 2), 5 (grade 3)
  nick_text           nick parts: 4 first parts (Kind 1), 4 second parts (Kind 2)
  shop_honor          honor shop 2010001, 2010002
  dailymission_main   4 daily-gift sets (50/75/100/150 points, rewards 1-4), missions 1, 4, 6, 15
  achievement_main    achievement kinds 1-3, two steps each (ids 1-6, rewards 20-25)
  missionreward_main  rewards 1-4 (daily gifts), 5-9 (VIP 1-5), 20-25 (achievements)
  playerstitle_main   titles 1-3
  brigade_main        league levels 1-3
  brigadeshop_main    league shop levels 0-4 (discount 0-20%)
  vip_main            VIP levels 0-5 (packs of levels 1-5 for 50 diamonds a level)
  teach_item          tutorial rewards 1-3
  brigadeskill_main   league school levels 0-4
  brigadeskill_buff   league skills 1-2, levels 0-3 each (level 1 needs school level 1)
  cashflow_main       Google products cash_60, cash_300, month_card
  gift                gifts 1-4 (gold, diamonds, enchant stones, exp)
  weekactive_main     7-day event: 4 point sets (gifts 1-4), days 1-7 with 15 tasks each
  treasure_bowl       treasure bowl steps 0-2
  avatar_main         fashion prices, chips, fashions 1-2, 12 effect names
  element             element transforms 1-2
  troop_main          troops 1-2
  troop_grow          troop stars 0-5
  pkintegral_main     PVP point rewards at 100, 300, 600
  weekreward          7-day login rewards 1-4
  shop_week           week shop days 1-7
  shop_daily          daily shop 1-6
  goodactive_main     half-day activities 1 (exchange gold once: counter 30009) and 2

Flag ids the rows use (the server's flag arrays must reach them): FlagS_Infinity 101-106 (achievements done),
201-203 (titles), 301-305 (VIP), 401-403 (tutorial), 501-504 (7-day login), 601-603 (treasure bowl),
701-707 (week shop); FlagS_Temporary 10101-10103 (achievement counters); DayFlagS_Infinity 1-4 (daily gifts),
11 (today's VIP reward, msgbox_vip_reward), 13-14 (activities), 21-23 (PVP rewards), 31-34 (week point gifts), 35-49 (week tasks); DayFlagS_Temporary
30040-30043 (daily missions), 30009, 30031 (activities; 30009 counts the diamonds-to-gold exchanges), 30220-30234
(week tasks), apart from the day counters PlayerData reads itself (30001-30024, 30100-30104, 30216);
DayFlagS_Infinity 50-55 (daily shop slots).
The server stand-in's events use FlagS_Infinity 611-651 and FlagS_Temporary 10201-10222.
"""
import os
import struct

OUT = os.path.join(os.path.dirname(os.path.abspath(__file__)), '..', 'Assets', 'StreamingAssets', 'Android', 'data')


# ---- field writers (streamCutter: little-endian) ----
def u8(v): return struct.pack('<B', v)
def u16(v): return struct.pack('<H', v)
def i32(v): return struct.pack('<i', v)
def f64(v): return struct.pack('<d', v)


def s(n, text):
    """getString(n): n UTF-16 chars, padded with spaces."""
    assert len(text) <= n, (text, n)
    return (text + ' ' * (n - len(text))).encode('utf-16-le')


def table(rows):
    """BaseData.Deserialize<T>(sc): int count, then the rows."""
    return i32(len(rows)) + b''.join(rows)


def ints(*vs): return b''.join(i32(v) for v in vs)
def u8s(*vs): return b''.join(u8(v) for v in vs)
def u16s(*vs): return b''.join(u16(v) for v in vs)


# ---- shared ids ----
BODIES = [(1010001, 'Light Tank', 1, '1001,1'), (1010002, 'Hunter', 2, '1002,1'), (1010003, 'Howitzer', 3, '1003,1')]
GUNS = [(1020001, '75mm Gun', 1), (1020002, '88mm Gun', 2), (1020003, '105mm Gun', 3)]
PARTS = [(1030001, 'Shield', 3), (1040001, 'Side Skirts', 4), (1050001, 'Add-on Armor', 5), (1060001, 'Smoke', 6),
         (1070001, 'Banner', 7), (1080001, 'Extinguisher', 8), (1090001, 'Sight', 9), (1100001, 'Tracks', 10)]
GEMS = [(2050101, 'Ruby I'), (2050102, 'Topaz I'), (2050103, 'Jade I'), (2050104, 'Opal I'),
        (2050201, 'Ruby II'), (2050202, 'Topaz II'), (2050203, 'Jade II'), (2050204, 'Opal II')]
BETTER_GUN = 1020011
HEAVY_SMOKE = 1060011


def equipment():
    """(id, kind, occupation, lv) of every equipment."""
    eq = [(i, 1, o, 1) for i, _, o, _ in BODIES] + [(i, 2, o, 1) for i, _, o in GUNS]
    eq += [(i, k, 0, 1) for i, _, k in PARTS] + [(BETTER_GUN, 2, 1, 5), (HEAVY_SMOKE, 6, 0, 12)]
    return eq


def equip_main():
    def row(id, name, kind, occ=0, mob='', stack=0, sell=10, skill=0, skill_lv=0, desc=''):
        return (i32(id) + i32(id) + s(30, name) + u8(kind) + u8(occ) + s(6, mob) + u8(0) + u8(stack)
                + i32(sell) + u16(skill) + u8(skill_lv) + s(50, desc))
    rows = [row(i, n, 1, o, mob, desc='Tank body') for i, n, o, mob in BODIES]
    rows += [row(i, n, 2, o, desc='Main gun') for i, n, o in GUNS]
    rows += [row(i, n, k, desc='Tank part') for i, n, k in PARTS]
    rows += [row(BETTER_GUN, '120mm Gun', 2, 1, sell=50, desc='Main gun'),
             row(HEAVY_SMOKE, 'Heavy Smoke', 6, sell=80, desc='Tank part')]
    rows += [row(2010001, 'Enchant Stone', 11, stack=1, sell=1, desc='Used to enchant equipment'),
             row(2010002, 'Boss Ticket', 11, stack=1, sell=1, desc='One more boss attack'),
             row(2020001, 'Supply Box', 11, stack=1, sell=1, desc='Open it for a random reward'),
             row(2024000, 'Skill Scroll', 11, stack=1, sell=1, desc='Makes skill books'),
             row(2101001, 'Book: Blast', 12, 1, stack=1, sell=1, skill=1001, skill_lv=1, desc='Learn Blast Lv1'),
             row(2101002, 'Book: Blast II', 12, 1, stack=1, sell=1, skill=1001, skill_lv=2, desc='Learn Blast Lv2'),
             row(2102001, 'Book: Rush', 12, 1, stack=1, sell=1, skill=1002, skill_lv=1, desc='Learn Rush Lv1'),
             row(2102002, 'Book: Rush II', 12, 1, stack=1, sell=1, skill=1002, skill_lv=2, desc='Learn Rush Lv2'),
             row(2011013, 'Shining Shard', 11, stack=1, sell=1, desc='Ten make an elite equipment'),
             row(2010003, 'Drill I', 11, stack=1, sell=1, desc='Opens a second gem socket'),
             row(2010004, 'Drill II', 11, stack=1, sell=1, desc='Opens a third gem socket'),
             row(2010005, 'Drill III', 11, stack=1, sell=1, desc='Opens a fourth gem socket')]
    rows += [row(i, n, 11, stack=1, sell=5, desc='Gem') for i, n in GEMS]
    rows += [row(2031001, 'Gold', 11), row(2031003, 'Reputation', 11), row(2031006, 'Fashion Stone', 11),
             row(2031007, 'Honor', 11), row(3000001, 'Diamond', 11)]
    return table(rows)


def equip_para():
    # MainAttr: MAX_HP, MAX_SP, Max_DMG, Mini_DMG, Armo, Shell_Proof, Explo_Proof, Criticle, Hitablity, Dodg, Reso
    attrs = {1: (200, 20, 0, 0, 20, 5, 5, 0, 0, 0, 5), 2: (0, 0, 40, 30, 0, 0, 0, 5, 10, 0, 0)}
    rows = []
    for id, kind, _, lv in equipment():
        a = attrs.get(kind, (50, 5, 0, 0, 10, 5, 5, 0, 0, 5, 0))
        rows.append(i32(id) + u8(lv) + u16s(*[v * lv for v in a]) + u16(5) + u16(5))
    return table(rows)


def buff_main():
    return table([i32(1) + s(8, 'Attack+') + u8(0), i32(2) + s(8, 'Armor+') + u8(0), i32(3) + s(8, 'Burn') + u8(1)])


def skill_main():
    # Id, Name(5), Lv, Ocupation, Target, Sp
    rows = [(1000, 'Shot', 1, 0, 1, 0), (1001, 'Blast', 1, 1, 1, 20), (1002, 'Rush', 5, 1, 1, 30),
            (2001, 'Snipe', 1, 2, 1, 20), (2002, 'Aim', 5, 2, 0, 30), (3001, 'Shell', 1, 3, 2, 20),
            (3002, 'Storm', 5, 3, 2, 30)]
    return table([u16(i) + s(5, n) + u8s(lv, o, t, sp) for i, n, lv, o, t, sp in rows])


MAP_POINTS = [(101, 'Green Field', 1), (102, 'Old Bridge', 3), (103, 'Farm Road', 5), (104, 'River Fort', 8),
              (201, 'Dry Canyon', 12), (202, 'Dust Town', 15)]


def map_main():
    # ID, Name(20), LV, Ground, BGM, RewardRatio
    return table([u16(i) + s(20, n) + ints(lv, i // 100, i // 100) + f64(0 if i < 200 else 10) for i, n, lv in MAP_POINTS])


def map_mission():
    def mission(id, name, x, y, nx, ny, dots):
        return (u16(id) + s(20, name) + f64(x) + f64(y) + f64(x + 40) + f64(y + 40) + f64(nx - 40) + f64(ny + 40)
                + f64(nx) + f64(ny) + i32(dots))

    def city(kind, x, y, name):
        return i32(kind) + f64(x) + f64(y) + s(20, name)

    def area(no, name, missions, cities):
        return i32(no) + s(20, name) + u8(len(missions)) + b''.join(missions) + u8(len(cities)) + b''.join(cities)

    a1 = [mission(101, 'Green Field', -300, -100, -100, 0, 6), mission(102, 'Old Bridge', -100, 0, 100, -50, 6),
          mission(103, 'Farm Road', 100, -50, 300, 50, 6), mission(104, 'River Fort', 300, 50, 300, 50, 0)]
    a2 = [mission(201, 'Dry Canyon', -200, 0, 200, 0, 6), mission(202, 'Dust Town', 200, 0, 200, 0, 0)]
    return table([area(1, 'Green Valley', a1, [city(0, -200, 150, 'Camp')]), area(2, 'Desert', a2, [])])


# Mob_Id, Name(20), LV, Occupation, Tank_ID, Skin_ID, HP, SP, Max_DMG, Mini_DMG, Armo, Shell_Proof, Explo_Proof,
# Criticle, Hitability, Dodg, TOU, EXP, Skill_1..3
MOBS = [(10001, 'Scout', 1, 1, 1001), (10002, 'Raider', 3, 2, 1002), (10003, 'Guard', 5, 3, 1003),
        (10004, 'Brute', 8, 1, 1001), (10005, 'Sand Rat', 12, 2, 1002), (10006, 'Dust Gun', 15, 3, 1003),
        (10101, 'Iron Boss', 10, 1, 1001), (10201, 'Sand Boss', 18, 3, 1003)]


def mob_main():
    rows = []
    for id, name, lv, occ, tank in MOBS:
        boss = 3 if id > 10100 else 1
        skill = {1: 1001, 2: 2001, 3: 3001}[occ]
        rows.append(i32(id) + s(20, name) + ints(lv, occ, tank, 1, 100 * lv * boss, 50, 12 * lv * boss, 8 * lv * boss,
                                                 5 * lv, 2 * lv, 2 * lv, lv, 10 * lv, lv, lv, 20 * lv * boss,
                                                 1000, skill, 0))
    return table(rows)


def map_mob():
    mobs = {101: (10001, 10001, 0), 102: (10002, 10003, 0), 103: (10003, 10004, 0), 104: (10004, 10101, 0),
            201: (10005, 10006, 0), 202: (10006, 10201, 0)}
    return table([u16(i) + u16s(*m) for i, m in mobs.items()])


def reward_main():
    # Id, Name(20), LvEQ[2] (Level, Ratio), Box[3] (ID, Present)
    return table([u16(1) + s(20, 'Field drop') + i32(1) + u16(50) + i32(5) + u16(50)
                  + i32(2010001) + u16(30) + i32(2020001) + u16(10) + i32(0) + u16(0),
                  u16(2) + s(20, 'Boss drop') + i32(5) + u16(70) + i32(10) + u16(30)
                  + i32(2010001) + u16(60) + i32(2020001) + u16(30) + i32(2050101) + u16(10)])


def char_grow():
    rows = []
    for lv in range(1, 31):
        sk = 1 if lv in (1, 5, 10, 15, 20, 25) else 0
        # Lv, Exp, Sk_Num[3], Hp[3], Sp[3], Str[3], Dex[3], Tac[3], Def[3], TarAtk, TarTou
        rows.append(u8(lv) + i32(100 * lv * lv) + u8s(sk, sk, sk) + u8s(12, 10, 8) + u8s(3, 4, 5) + u8s(3, 1, 1)
                    + u8s(1, 3, 1) + u8s(1, 1, 3) + u8s(2, 1, 1) + i32(50 * lv) + i32(40 * lv))
    return table(rows)


# id: (N1, N2, N3, N4)
BASE = {
    100: (150, 100, 0, 0), 101: (150, 100, 0, 0), 102: (150, 100, 0, 0),   # Str/Dex/Tac -> max/min damage %
    105: (0, 150, 0, 0),                       # critical damage %
    121: (100, 100, 100, 50), 123: (100, 100, 100, 100), 124: (100, 100, 100, 100),  # equipment power %
    125: (500, 0, 50, 50), 126: (50, 50, 50, 50),  # attribute conversions %
    201: (100, 0, 0, 0),                       # gold per enchant stone
    204: (0, 10, 5, 100),                      # adjust with lock: base, per time, max diamonds
    210: (100, 200, 300, 400), 211: (500, 500, 0, 0), 212: (0, 3, 10, 0),  # crafting
    214: (100, 50, 200, 100),                  # black market reputation / material
    217: (10, 100, 100, 100), 218: (100, 100, 100, 100), 219: (100, 100, 100, 0),  # first gem slot price
    220: (100, 200, 300, 400), 221: (1000, 2000, 3000, 4000),  # reform gold
    223: (1, 50, 250, 450), 224: (20, 40, 60, 80), 227: (10, 20, 40, 80),  # skill boxes and books
    233: (10, 20, 40, 80), 234: (100, 200, 0, 0), 235: (0, 20, 0, 0), 236: (0, 10, 0, 0), 242: (0, 10000, 0, 0),
    300: (100, 10, 50, 300),                   # backpack: base, per buy, diamonds, max
    301: (2, 0, 0, 0), 302: (5, 0, 0, 0), 303: (3, 0, 0, 0),  # quick-fight hours, daily reset hour, free boss fights
    305: (5, 10, 45, 20), 306: (100, 200, 300, 400), 307: (50, 20, 0, 0), 308: (100, 500, 0, 0),
    400: (15, 25, 35, 45), 401: (3, 0, 0, 0), 412: (0, 10, 0, 0),  # mercenary skill slots, refreshes, training
}
RANK_REWARD = [(500, 100, 1000), (400, 80, 800), (300, 60, 600), (200, 50, 500), (150, 40, 400), (120, 35, 350),
               (100, 30, 300), (90, 25, 250), (80, 20, 200), (70, 18, 180), (60, 16, 160), (50, 14, 140),
               (40, 12, 120), (30, 10, 100), (25, 9, 90), (20, 8, 80), (15, 7, 70), (12, 6, 60), (10, 5, 50),
               (8, 4, 40), (5, 3, 30), (3, 2, 20)]  # 500-521: PVP rank reward (diamonds, honor, reputation)


def base_main():
    rows = dict(BASE)
    for n, (cash, honor, rep) in enumerate(RANK_REWARD):
        rows[500 + n] = (cash, honor, rep, 0)
    return table([u16(i) + ints(*n) for i, n in sorted(rows.items())])


def enchent_grow():
    # Enchent_LV, Class_[5] (main attribute % per colour), ELV_cost
    return table([u8(lv) + (u8s(0, 0, 0, 0, 0) if lv == 0 else u8s(5, 6, 7, 8, 10)) + u16(0 if lv == 0 else 10 * lv)
                  for lv in range(0, 11)])


def enchent_cost():
    return table([i32(id) + u16s(10, 12, 15, 20, 30) for id, _, _, _ in equipment()])


def elit_main():
    # Kind, Buf[2] (ID, Value)
    return table([u8(k) + u16(200 + k) + u8(5) + u16(211) + u8(3) for k in range(1, 11)])


def inherit_cost():
    return table([i32(i) for i in (1, 2, 3)])


def eqslot_main():
    # LV, ItemIdS[4], Attr, NeedGold, NeedLv, NeedNum, Luck, Luck_Exp
    # a row's costs are those of upgrading its gems to the next level (the last level has none)
    return table([u8(1) + ints(2050101, 2050102, 2050103, 2050104) + u16(10) + i32(1000) + u8s(1, 1, 10) + i32(100),
                  u8(2) + ints(2050201, 2050202, 2050203, 2050204) + u16(25) + i32(0) + u8s(0, 0, 0) + i32(0)])


def modify_main():
    # 10 fixed rows (Kind, EftKind[3]) then counted rows (ID, Lv[5])
    kinds = b''.join(i32(k) + ints(1 + k % 2 * 3, 2 + k % 2 * 3, 3 + k % 2 * 3) for k in range(1, 11))
    return kinds + table([i32(e) + ints(*[e * lv for lv in range(1, 6)]) for e in range(1, 7)])


def mercenary_main():
    # ID, Name(8), Occupation, Pic, Lv
    rows = [(1, 'Anna', 1, 15), (2, 'Bella', 2, 20), (3, 'Cora', 3, 25), (4, 'Dana', 1, 30), (5, 'Eva', 2, 35),
            (6, 'Fay', 3, 40)]
    return table([i32(i) + s(8, n) + u8(o) + i32(i) + u16(lv) for i, n, o, lv in rows])


def uihelp_main():
    return table([s(20, 'UI_Equip') + s(10, 'Equipment') + s(255, 'Tap a part to change it.'),
                  s(20, 'UI_Mercenary(Clone)') + s(10, 'Soldiers') + s(255, 'Soldiers join the fight from Lv 15.')])


def item_function():
    def row(id, *buttons):  # buttons: (label, colour, function); function 0 hides the button
        b = list(buttons) + [('', 0, 0)] * (3 - len(buttons))
        return i32(id) + b''.join(s(10, t) + i32(c) + i32(f) for t, c, f in b)
    return table([row(2010001, ('', 0, 0), ('OK', 0, 1)), row(2010002, ('Use', 1, 6), ('Close', 0, 1)),
                  row(2020001, ('Open', 1, 4), ('Open x10', 1, 5), ('Close', 0, 1)),
                  row(2024000, ('Close', 0, 1)), row(2101001, ('Learn', 1, 3), ('Close', 0, 1)),
                  row(2011013, ('Make elite', 3, 7), ('Break down', 2, 8), ('Close', 0, 1))]
                 + [row(i, ('Upgrade', 1, 2), ('Close', 0, 1)) for i, _ in GEMS])


def spirit_main():
    # byte T, byte S, T rows (Rank, Exp, Money, Lv, BufS[4,2] (ID, Value)), S rows (Rank, BufS[4,2]);
    # buffs are attributes (elit ids): fire attack/pierce, earth defence/durability, wind critical/hit, water dodge/toughness;
    # a star bonus's first buff is its spirit's power (elit 301-304 are names: msgbox_mind writes the value after them)
    ids = ((201, 209), (202, 203), (204, 205), (206, 207))
    powers = ((301, 209), (302, 203), (303, 205), (304, 207))
    def bufs(v, ids=ids): return b''.join(u16(ids[e][j]) + u16(v) for e in range(4) for j in range(2))
    ranks = [u16(r) + i32(100 * r) + i32(1000 * r) + u8(20) + bufs(r) for r in range(1, 9)]
    stars = [u16(r) + bufs(r * 2, powers) for r in (2, 4, 6, 8)]
    return u8(len(ranks)) + u8(len(stars)) + b''.join(ranks) + b''.join(stars)


def confidential_main():
    # Stage_ID, StageName(4), Grade, Boss, Prestige, Info(50)
    rows = [(1, '1-1', 1, 10001), (2, '1-2', 1, 10002), (3, '1-3', 1, 10101), (4, '2-1', 2, 10004), (5, '3-1', 3, 10201)]
    return table([u16(i) + s(4, n) + u8(g) + u16(b) + u16(10 * i) + s(50, 'Secret stage ' + n) for i, n, g, b in rows])


def nick_text():
    return table([u8(1) + s(4, t) for t in ('Iron', 'Red', 'Sly', 'Bold')]
                 + [u8(2) + s(4, t) for t in ('Fox', 'Wolf', 'Hawk', 'Bear')])


def shop_honor():
    return table([i32(2010001) + u16(10) + i32(1), i32(2010002) + u16(50) + i32(1)])


def dailymission_main():
    # 4 sets (ID, Completion, D_Flag_I, RewardID), then counted missions
    sets = b''.join(i32(n + 1) + u16(c) + u16(n + 1) + i32(n + 1) for n, c in enumerate((50, 75, 100, 150)))
    # ID, Name(30), Kind, D_Flag_T, N1, Get_N1, Explain(80)
    rows = [(1, 'Sign in', 30040, 1, 10, 'Sign in once today.'), (4, 'Fight', 30041, 10, 20, 'Win 10 battles.'),
            (6, 'Buy gold', 30042, 1, 10, 'Exchange diamonds for gold once.'),
            (15, 'Enhance', 30043, 1, 20, 'Enhance equipment once.')]
    return sets + table([u8(i) + s(30, n) + u8(1) + u16(f) + u8(n1) + u8(g) + s(80, e) for i, n, f, n1, g, e in rows])


def achievement_main():
    # ID, Kind, Name(30), Lv, Flag_T, N1, Flag_I, Reward_ID, Explain(80)
    rows = [(1, 1, 'Rookie', 0, 10101, 10, 101, 20, 'Win 10 battles.'),
            (2, 1, 'Veteran', 10, 10101, 100, 102, 21, 'Win 100 battles.'),
            (3, 2, 'Smith', 0, 10102, 1, 103, 22, 'Enhance equipment once.'),
            (4, 2, 'Master Smith', 10, 10102, 10, 104, 23, 'Enhance equipment 10 times.'),
            (5, 3, 'Friend', 0, 10103, 1, 105, 24, 'Make one friend.'),
            (6, 3, 'Popular', 10, 10103, 5, 106, 25, 'Make five friends.')]
    return table([i32(i) + u8(k) + s(30, n) + i32(lv) + u16(ft) + i32(n1) + u16(fi) + i32(r) + s(80, e)
                  for i, k, n, lv, ft, n1, fi, r, e in rows])


def missionreward_main():
    def row(id, gold=0, cash=0, exp=0, rep=0, items=(), text=''):
        it = list(items) + [(0, 0)] * (4 - len(items))
        return (ints(id, gold, cash, exp, rep, 0, 0, 0, 0, 0) + b''.join(ints(i, n) for i, n in it) + s(50, text))
    rows = [row(1, gold=1000, text='Gold x1000'), row(2, gold=2000, items=[(2010001, 2)], text='Gold, 2 stones'),
            row(3, cash=10, items=[(2010001, 5)], text='10 diamonds, 5 stones'),
            row(4, cash=20, items=[(2020001, 1)], text='20 diamonds, a supply box')]
    rows += [row(4 + v, gold=1000 * v, items=[(2010001, v)], text='VIP %d gift' % v) for v in range(1, 6)]
    rows += [row(20 + n, gold=500 * (n + 1), exp=100 * (n + 1)) for n in range(6)]
    return table(rows)


def playerstitle_main():
    rows = [(1, 'Rookie', 201, 'Won the first battle.'), (2, 'Ace', 202, 'Won 100 battles.'),
            (3, 'Hero', 203, 'Beat the first boss.')]
    return table([u8(i) + s(10, n) + u16(f) + s(50, e) for i, n, f, e in rows])


def brigade_main():
    # Lv, Exp to the next level, N1 most members, N2 most deputies
    return table([u8(lv) + i32(1000 * lv) + u8(10 + 5 * lv) + u8(lv) for lv in (1, 2, 3)])


def brigadeshop_main():
    # Lv_Id, Need_Gold and Need_Lv (league gold and level) of the next level, N1 discount %
    return table([u8(lv) + i32(5000 * (lv + 1)) + u8(lv + 1) + u8(5 * lv) for lv in range(0, 5)])


def vip_main():
    rows = []
    for lv in range(0, 6):
        # Lv, Exp, FastFight, AtkBoss, BuyGameGold, Spirit, Confidential, ShopStore, then 14 bonus bytes
        rows.append(u8(lv) + i32(100 * lv * lv) + u8s(2 + lv, 3 + lv, 1 + lv, 1 + lv, 2 + lv, lv)
                    + u8s(*([1 if lv else 0] * 14)) + s(30, 'VIP %d' % lv if lv else '') + i32(300 + lv if lv else 0)
                    + i32(50 * lv) + s(80, 'VIP %d privileges' % lv) + s(80, 'Gold and enchant stones'))
    return table(rows)


def teach_item():
    # ID, Flag_I, GameGold, Cash, Fire/Earth/Wind/Water_Exp, Material, Honor, Reputation, 4 free bytes, ItemS[3]
    return table([ints(i, 400 + i, 1000 * i, 10, 0, 0, 0, 0, 0, 0, 0) + u8s(0, 0, 0, 0)
                  + ints(2010001, i, 0, 0, 0, 0) for i in (1, 2, 3)])


def brigadeskill_main():
    # Lv_Id, Need_Gold and Need_Lv (league gold and level) of the next level
    return table([u8(lv) + i32(5000 * (lv + 1)) + u8(lv + 1) for lv in range(0, 5)])


def brigadeskill_buff():
    def skill(id, name, desc):
        # levels 0-3: Lv, Need_Gold, Need_Reputalion (contribution), Need_Lv (school level) to learn the next level
        # (0: the last), N1 the effect at this level
        levels = b''.join(u8(lv) + ints(1000 * (lv + 1), 100 * lv) + u8s(lv + 1 if lv < 3 else 0, 2 * lv) for lv in range(0, 4))
        return i32(id) + s(10, name) + i32(id) + s(30, desc) + levels
    return table([skill(1, 'Firepower', 'Attack +{0}%'), skill(2, 'Plating', 'Armor +{0}%')])


def cashflow_main():
    # Kind (0 Google), Price, Func, Num, ProductId(20), P_Name(10), ICON, Flag_I, Discount, Desc(8), Detail(60),
    # Detail_First(50)
    def row(price, func, num, pid, name, icon):
        return (u8(0) + i32(price) + u8(func) + i32(num) + s(20, pid) + s(10, name) + i32(icon) + i32(0) + u8(0)
                + s(8, '') + s(60, '%d diamonds' % num) + s(50, 'Double on the first buy'))
    return table([row(30, 0, 60, 'cash_60', '60 gems', 1), row(150, 0, 300, 'cash_300', '300 gems', 2),
                  row(150, 1, 300, 'month_card', 'Month card', 3)])


def gift():
    """GiftMgr.LoadFile: ushort count; gift = int SerialNo, UTF-8 Note, Desc (ushort length), byte item count,
    items (byte kind + payload: 1 diamonds, 2 gold, 3 exp, 4 item (id, num): ints)."""
    def text(t):
        b = t.encode('utf-8')
        return u16(len(b)) + b

    def g(no, note, desc, kind, *payload):
        return i32(no) + text(note) + text(desc) + u8(1) + u8(kind) + ints(*payload)
    rows = [g(1, 'Gold pack', 'Gold x1000', 2, 1000), g(2, 'Diamond pack', 'Diamonds x10', 1, 10),
            g(3, 'Stone pack', 'Enchant Stone x5', 4, 2010001, 5), g(4, 'Exp pack', 'Exp x500', 3, 500)]
    return u16(len(rows)) + b''.join(rows)


def weekactive_main():
    # 4 sets (ID, Completion, D_Flag_I, RewardID[7]), then counted days of 15 tasks each
    sets = b''.join(i32(n + 1) + u16(c) + u16(31 + n) + ints(*[n + 1] * 7) for n, c in enumerate((50, 75, 100, 150)))

    def task(n):  # ID, DayFlag_I, DayFlag_T, ActiveNo, Time, Param1, N1, Name(30), Discriptio(50)
        return (u8(n + 1) + u16(35 + n) + u16(30220 + n) + u8(n + 1) + i32(1 + n) + i32(1 + n) + u8(5)
                + s(30, 'Task %d' % (n + 1)) + s(50, 'Do it %d times' % (n + 1)))
    day = b''.join(task(n) for n in range(15))
    return sets + table([day] * 7)


def treasure_bowl():
    return table([u8(n) + i32(100 * (n + 1)) + u16(601 + n) + i32(110 * (n + 1)) + i32(200 * (n + 1)) for n in range(3)])


def avatar_main():
    chips = b''.join(u8(c) + ints(10, 20, 30, 40, 50) for c in range(1, 6))
    golds = b''.join(ints(1000, 2000, 3000, 4000, 5000) for _ in range(5))
    rate_a = ints(50, 25, 15, 7, 3)
    rate_b = b''.join(i32(r) + u8(g) for r, g in ((60, 1), (25, 2), (10, 3), (4, 4), (1, 5)))
    trans = b''.join(u8(c) + ints(10, 1000, 10) for c in range(1, 5))
    trans_get = b''.join(i32(r) + u8(g) for r, g in ((70, 1), (25, 2), (5, 3)))

    def fashion(id, name, mob, kind):
        effects = b''.join(i32(e) + ints(*[e * s_ for s_ in range(1, 6)]) for e in (1, 2, 3))
        return i32(id) + i32(id) + s(30, name) + s(6, mob) + u8(kind) + effects + s(100, 'A fashion skin')
    fashions = [fashion(1, 'Desert Skin', '1001,2', 1), fashion(2, 'Snow Skin', '1002,2', 2)]
    info = b''.join(u8(e) + s(8, 'Effect%d' % e) for e in range(1, 13))
    return (u16s(100, 100, 900) + chips + golds + rate_a + rate_a + rate_b + rate_b + trans + trans_get + trans_get
            + u16(len(fashions)) + b''.join(fashions) + info)


def element():
    return table([ints(1, 100, 2010001), ints(2, 200, 2020001)])


def troop_main():
    return table([i32(1) + s(30, 'Iron Guard') + ints(1, 1000, 100, 1), i32(2) + s(30, 'Storm Riders') + ints(2, 2000, 200, 2)])


def troop_grow():
    return table([ints(star, 100 + 10 * star, 1000 * star, 10 * star) for star in range(0, 6)])


def pkintegral_main():
    # Integral, DayFlag_I, Honor, Reputation, Gold, Cash, ItemS[2] (ID, Num)
    return table([ints(100, 21, 10, 0, 1000, 0, 2010001, 1, 0, 0), ints(300, 22, 20, 10, 2000, 0, 2010001, 2, 0, 0),
                  ints(600, 23, 30, 20, 0, 10, 2020001, 1, 0, 0)])


def weekreward():
    # ID, Day, Occupation, Flag_I, ItemID, ItemNum, ItemColor, Item_Elit
    return table([u8s(n, n, 0) + ints(500 + n, 2010001, n) + u8s(0, 0) for n in (1, 2, 3, 4)])


def shop_week():
    # ID, Day, Cash, Falg_I, Gold, Item (ID, Num), FashionChip (Color, Num), EquipName(30), Name(20), ICON
    return table([u8s(d, d) + ints(10 * d, 700 + d, 0, 2010001, d) + u8(0) + i32(0) + s(30, 'Day %d pack' % d) + s(20, 'Day %d pack' % d)
                  + i32(2010001) for d in range(1, 8)])


def shop_daily():
    # Item_ID, Equip_ID, Price_Diamond, Quantity
    return table([ints(n, 2010001 if n % 2 else 2020001, 5 * n) + u16(n) for n in range(1, 7)])


def goodactive_main():
    # ActiveNo, Name(30), D_Flag_T, Param1, D_Flag_I, Cash, Discription(50) ({0} = Param1)
    # activity 1 counts today's diamonds-to-gold exchanges (PlayerData.DAY_FLAG.CASH_2_GOLD)
    return table([u8(1) + s(30, 'Gold digger') + u16(30009) + i32(1) + u16(13) + i32(10) + s(50, 'Exchange diamonds for gold {0} time.'),
                  u8(2) + s(30, 'Spender') + u16(30031) + i32(100) + u16(14) + i32(20) + s(50, 'Spend {0} diamonds.')])


TABLES = [equip_main, buff_main, skill_main, map_main, mob_main, map_mob, reward_main, char_grow, equip_para,
          base_main, map_mission, enchent_grow, enchent_cost, elit_main, inherit_cost, eqslot_main, modify_main,
          mercenary_main, uihelp_main, item_function, spirit_main, confidential_main, nick_text, shop_honor,
          dailymission_main, achievement_main, missionreward_main, playerstitle_main, brigade_main,
          brigadeshop_main, vip_main, teach_item, brigadeskill_main, brigadeskill_buff, cashflow_main, gift,
          weekactive_main, treasure_bowl, avatar_main, element, troop_main, troop_grow, pkintegral_main,
          weekreward, shop_week, shop_daily, goodactive_main]

if __name__ == '__main__':
    os.makedirs(OUT, exist_ok=True)
    for t in TABLES:
        with open(os.path.join(OUT, t.__name__ + '.bytes'), 'wb') as f:
            f.write(t())
    print('%d files in %s' % (len(TABLES), os.path.normpath(OUT)))
