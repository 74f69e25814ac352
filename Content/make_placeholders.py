#!/usr/bin/env python3
"""Writes Burger Jack's placeholder content: blank one-colour PNGs for every texture the code
loads, .spritefont files on DejaVu Sans, Content.mgcb, and silent XACT banks (Audio/) that
MonoGame's AudioEngine, WaveBank and SoundBank readers accept. None of it is the game's art or
sound: each texture is one plain fill, each cue plays a short silent wave. Run from Content/."""
import hashlib, os, re, struct, zlib

TEXTURES = """
Cutscenes/Dialog_background 1920x1
Cutscenes/Intro/Background/Background 3840x3840
Cutscenes/Intro/Background/Help_wanted 400x300
Cutscenes/Intro/Background/Window 900x700
Cutscenes/Intro/Hero/Hero_base 500x900
Cutscenes/Intro/Hero/Hero_eyes_01 120x40
Cutscenes/Intro/Hero/Hero_mouth_thinking 80x40
Cutscenes/Intro/Hero/Hero_mouth_whistle 80x40
Cutscenes/Intro/Hero/Hero_sad_face 200x200
Cutscenes/Intro/Money/Items/items_cross 200x200
Cutscenes/Intro/Money/Items/items_dollars 200x200
Cutscenes/Intro/Money/Items/items_thoughts_bubble 500x400
Cutscenes/Intro/Owner_And_Cutscenes/Background/Ice_cream_background 1920x1080
Cutscenes/Intro/Owner_And_Cutscenes/Background/Owner_background 1920x1180
Cutscenes/Intro/Owner_And_Cutscenes/Owner_eyebrows 300x60
Cutscenes/Intro/Owner_And_Cutscenes/Owner_eyebrows_happy 300x60
Cutscenes/Intro/Owner_And_Cutscenes/Owner_moustache 300x100
Cutscenes/Intro/Owner_And_Cutscenes/Owner_mouth 150x60
Cutscenes/Intro/Owner_And_Cutscenes/Owner_mouth_happy 150x60
Cutscenes/MegArena/Arena_aerial 2600x1080
Cutscenes/MegArena/Arena_background 1920x1080
Cutscenes/MegArena/Boy 400x700
Cutscenes/MegArena/Boy_mouth 60x30
Cutscenes/MegArena/Girl 400x700
Cutscenes/MegArena/Girl_mouth 60x30
Cutscenes/MegArena/Lightbeam_left 600x1080 translucent
Cutscenes/MegArena/Lightbeam_right 600x1080 translucent
Cutscenes/MegArena/People_tiny_left 300x200
Cutscenes/MegArena/People_tiny_right 300x200
Cutscenes/Office/background 1920x1080
Cutscenes/Office/clock_01 300x300
Cutscenes/Office/clock_02 300x300
Cutscenes/Office/clock_small_01 120x120
Cutscenes/Office/clock_small_02 120x120
Cutscenes/Office/eyes 200x60
Cutscenes/Office/hands 500x200
Cutscenes/Office/keyboard 700x200
Cutscenes/Office/monitor 700x500
Cutscenes/Office/smile 120x50
Cutscenes/Office/thoughtbubble 600x400
Cutscenes/Outro/Outro_bg/Hero_outro 500x900
Cutscenes/Outro/Outro_bg/Outro_bling 300x300 translucent
Cutscenes/Window/background 1920x1080
Cutscenes/Window/car 600x250
Cutscenes/Window/counter 1920x300
Cutscenes/Window/hero 400x700
Cutscenes/Window/hero_look 400x700
Cutscenes/Window/hero_talk 400x700
Cutscenes/Window/owner 400x700
Cutscenes/Window/owner_look 400x700
Cutscenes/Window/owner_talk 400x700
Cutscenes/Window/pedestrian_left 150x400
Cutscenes/Window/street 3840x1080
Cutscenes/bus_vehicle 1400x600
Cutscenes/next_prompt 64x64
Ingame/Background/Background_Morning/Ingame_background_morning_shadow 1920x1080 translucent
Ingame/Background/Background_Morning/m1 1920x216
Ingame/Background/Background_Morning/m2 1920x216
Ingame/Background/Background_Morning/m3 1920x216
Ingame/Background/Background_Morning/m4 1920x216
Ingame/Background/Background_Morning/m5 1920x216
Ingame/Background/Background_Night/Ingame_background_night_shadow 1920x1080 translucent
Ingame/Background/Background_Night/e1 1920x216
Ingame/Background/Background_Night/e2 1920x216
Ingame/Background/Background_Night/e3 1920x216
Ingame/Background/Background_Night/e4 1920x216
Ingame/Background/Background_Night/e5 1920x216
Ingame/Background/Background_Noon/Icecream_machine 250x300
Ingame/Background/Background_Noon/n1 1920x216
Ingame/Background/Background_Noon/n2 1920x216
Ingame/Background/Background_Noon/n3 1920x216
Ingame/Background/Background_Noon/n4 1920x216
Ingame/Background/Background_Noon/n5 1920x216
Ingame/Bonus_Stage/Arrows_Counter/arrow1 120x80 white
Ingame/Bonus_Stage/Arrows_Counter/arrow2 120x80 white
Ingame/Bonus_Stage/Arrows_Counter/arrow3 120x80 white
Ingame/Bonus_Stage/Arrows_Counter/arrow4 120x80 white
Ingame/Bonus_Stage/Bonus_Legend 600x300
Ingame/Bonus_Stage/Text_Bonus_Stage 800x150
Ingame/Character_Sprites/Customers/Customers 664x1005
Ingame/Character_Sprites/Hero/Hero 1064x1008
Ingame/Character_Sprites/Hero/Hero_mopping_01 266x336
Ingame/Character_Sprites/Hero/Hero_mopping_02 266x336
Ingame/Exclamation 60x100
Ingame/Items/Food_Icons/Big/Foodicon_Coffee 128x128
Ingame/Items/Food_Icons/Big/Foodicon_Coke 128x128
Ingame/Items/Food_Icons/Big/Foodicon_Egg_Sausage 128x128
Ingame/Items/Food_Icons/Big/Foodicon_Fries 128x128
Ingame/Items/Food_Icons/Big/Foodicon_Hamburger 128x128
Ingame/Items/Food_Icons/Big/Foodicon_Hashbrown 128x128
Ingame/Items/Food_Icons/Big/Foodicon_Icecream 128x128
Ingame/Items/Food_Icons/Medium/Foodicon_Coffee_Medium 80x80
Ingame/Items/Food_Icons/Medium/Foodicon_Coke_Medium 80x80
Ingame/Items/Food_Icons/Medium/Foodicon_Egg_Sausage_Medium 80x80
Ingame/Items/Food_Icons/Medium/Foodicon_Fries_Medium 80x80
Ingame/Items/Food_Icons/Medium/Foodicon_Hamburger_Medium 80x80
Ingame/Items/Food_Icons/Medium/Foodicon_Hashbrown_Medium 80x80
Ingame/Items/Food_Icons/Medium/Foodicon_Icecream_Medium 80x80
Ingame/Items/Food_Icons/Plus_sign 32x32
Ingame/Items/Food_Icons/Small/Foodicon_Coffee_small 48x48
Ingame/Items/Food_Icons/Small/Foodicon_Coke_small 48x48
Ingame/Items/Food_Icons/Small/Foodicon_Egg_Sausage_small 48x48
Ingame/Items/Food_Icons/Small/Foodicon_Fries_small 48x48
Ingame/Items/Food_Icons/Small/Foodicon_Hamburger_small 48x48
Ingame/Items/Food_Icons/Small/Foodicon_Hashbrown_small 48x48
Ingame/Items/Food_Icons/Small/Foodicon_Icecream_small 48x48
Ingame/Items/GUI/Remaining_Customers_Icon 64x64
Ingame/Items/GUI/Waste_Hamburger_Symbol 64x64
Ingame/Items/GUI/Waste_Trashcan_Symbol 64x64
Ingame/Items/Icon_Circles/Circle_Blue 96x96
Ingame/Items/Icon_Circles/Circle_Yellow 96x96
Ingame/Items/Others/Grill_Egg 150x100
Ingame/Items/Others/Grill_Hamburger 150x100
Ingame/Items/Others/No_Service_Sign 150x200
Ingame/Items/Others/Thought_bubble 300x200
Ingame/Items/Others/Tray 200x60
Ingame/Items/Others/Wet_Floor_Sign 100x160
Ingame/continue_prompt 400x80
Ingame/controls_hint_popup 700x400
Ingame/score_tally 900x700
Ixbero_logo_color 600x300
Menu/Album/Alex_Marlow 400x160
Menu/Album/Buy_game 600x300
Menu/Album/Casey_Brook 400x160
Menu/Album/Jamie_Rowan 400x160
Menu/Album/Juanitos 400x160
Menu/Album/Sam_Fielding 400x160
Menu/Album/Steep 400x160
Menu/Album/The_League 400x160
Menu/Album/thankyou 1000x500
Menu/Controls 1200x500
Menu/Main_menu_background 1920x1080
Menu/Menu_background 1920x1080
Menu/Sell 1200x500
Menu/Splash_background 1920x1080
Menu/Xbox_buttons 280x80
Menu/credits 1400x900
"""

FONTS = {  # name: (size, style)
    'Combo_Subtext_Font': (20, 'Regular'), 'Debug_Font': (14, 'Regular'), 'Header_Font': (56, 'Bold'),
    'HighScore_Font': (32, 'Regular'), 'Menu_gray': (44, 'Regular'), 'Menu_normal': (44, 'Regular'),
    'Menu_selected': (44, 'Bold'), 'Remaining_Customers_Font': (28, 'Bold'), 'Scene_Font': (36, 'Regular'),
    'Score_Font': (40, 'Bold'), 'score_tally_font': (32, 'Regular'),
}

# XACT cues: name -> category. Music in 'Music'; diner and bonus sounds in 'Gameplay';
# cutscene sounds in 'Cutscene'; menu sounds in 'Default'.
CATEGORIES = ['Default', 'Music', 'Gameplay', 'Cutscene']
MUSIC = ['Menu', 'Morning', 'Noon', 'Night', 'Bonus', 'Dramatic', 'IntroHipHop', 'IntroDoTheCobra',
         'OwnerDialog', 'OwnerFiring', 'ConcertDialog', 'AlbumLoop']
SOUNDS = {'win': 'Gameplay', 'lose': 'Gameplay', 'take': 'Gameplay', 'send': 'Gameplay', 'tap': 'Gameplay',
          'BJ_bonus_arrowmove': 'Gameplay', 'BJ_ingame_hiscore': 'Gameplay', 'BJ_ingame_customerserved': 'Gameplay',
          'BJ_ingame_foodcrash': 'Gameplay', 'BJ_ingame_foodback': 'Gameplay',
          'ArenaFlyover': 'Cutscene', 'ConcertEnd': 'Cutscene', 'OutroJingle': 'Cutscene', 'bus_engine': 'Cutscene',
          'typing': 'Cutscene', 'tock': 'Cutscene', 'pickup_chime': 'Cutscene', 'intro_wow': 'Cutscene',
          'intro_idreamglimmer': 'Cutscene', 'intro_disappoint': 'Cutscene', 'intro_ideaglimmer': 'Cutscene',
          'intro_signchime': 'Cutscene',
          'BJ_menu_move': 'Default', 'BJ_menu_click': 'Default'}


def png(path, width, height, rgba):
    row = b'\0' + bytes(rgba) * width
    raw = zlib.compress(row * height, 9)
    chunk = lambda kind, data: struct.pack('>I', len(data)) + kind + data + struct.pack('>I', zlib.crc32(kind + data))
    os.makedirs(os.path.dirname(path), exist_ok=True)
    with open(path, 'wb') as f:
        f.write(b'\x89PNG\r\n\x1a\n' + chunk(b'IHDR', struct.pack('>IIBBBBB', width, height, 8, 6, 0, 0, 0))
                + chunk(b'IDAT', raw) + chunk(b'IEND', b''))


def tint(name, kind):
    if kind == 'translucent':
        return (0, 0, 0, 90)
    if kind == 'white':  # drawn tinted by the code
        return (255, 255, 255, 255)
    # a food's big, medium and small icons share their tint, so orders can be read off the screen
    key = re.sub(r'_(Medium|small)$', '', name.split('/')[-1]) if 'Foodicon' in name else name
    h = hashlib.md5(key.encode()).digest()
    full = name.endswith('background') or 'Background' in name or name.endswith(('street', 'aerial'))
    scale = 0.35 if full else 0.8  # backgrounds stay dark so white text reads on them
    return (40 + int(h[0] * scale * 0.8), 40 + int(h[1] * scale * 0.8), 40 + int(h[2] * scale * 0.8), 255)


def spritefont(size, style):
    return f"""<?xml version="1.0" encoding="utf-8"?>
<XnaContent xmlns:Graphics="Microsoft.Xna.Framework.Content.Pipeline.Graphics">
  <Asset Type="Graphics:FontDescription">
    <FontName>DejaVu Sans</FontName>
    <Size>{size}</Size>
    <Spacing>0</Spacing>
    <UseKerning>true</UseKerning>
    <Style>{style}</Style>
    <DefaultCharacter>*</DefaultCharacter>
    <CharacterRegions>
      <CharacterRegion>
        <Start>&#32;</Start>
        <End>&#126;</End>
      </CharacterRegion>
    </CharacterRegions>
  </Asset>
</XnaContent>
"""


RATE, SILENCE = 22050, 11025 * 2  # half a second of 16-bit mono silence


def wave_bank(path, name):
    fmt = 0 | (1 << 2) | (RATE << 5) | (2 << 23) | (1 << 31)  # PCM, mono, rate, block align 2, 16-bit
    data = struct.pack('<ii', 0, 1) + name.encode().ljust(64, b'\0') + struct.pack('<iii', 24, 0, 4)
    meta = struct.pack('<iIiiii', 0, fmt, 0, SILENCE, 0, 0)
    header_size = 4 + 4 + 4 + 5 * 8
    offsets = [header_size, header_size + len(data), 0, 0, header_size + len(data) + len(meta)]
    lengths = [len(data), len(meta), 0, 0, SILENCE]
    segments = b''.join(struct.pack('<ii', o, l) for o, l in zip(offsets, lengths))
    with open(path, 'wb') as f:
        f.write(b'WBND' + struct.pack('<ii', 46, 44) + segments + data + meta + bytes(SILENCE))


def sound_bank(path, wave_bank_name, cues):
    names = list(cues)
    name_table = b''.join(n.encode() + b'\0' for n in names)
    header_size = 74
    wave_banks_at = header_size
    names_at = wave_banks_at + 64
    cues_at = names_at + len(name_table)
    sounds_at = cues_at + 5 * len(names)
    header = b'SDBK' + struct.pack('<HHHIIB', 0, 43, 0, 0, 0, 1)
    header += struct.pack('<HHHHBHHH', len(names), 0, 0, len(names), 1, len(names), len(name_table), 0)
    header += struct.pack('<10I', cues_at, 0, names_at, 0, 0, 0, wave_banks_at, 0, 0, sounds_at)
    cue_table = b''.join(struct.pack('<BI', 0, sounds_at + 12 * i) for i in range(len(names)))
    sounds = b''.join(struct.pack('<BHBhBHHB', 0, CATEGORIES.index(cues[n]), 0xb4, 0, 0, 0, 0, 0) for n in names)
    with open(path, 'wb') as f:
        f.write(header + wave_bank_name.encode().ljust(64, b'\0') + name_table + cue_table + sounds)


def settings(path):
    names = b''.join(c.encode() + b'\0' for c in CATEGORIES)
    header_size = 77
    cats_at = header_size
    names_at = cats_at + 10 * len(CATEGORIES)
    header = b'XGSF' + struct.pack('<HHHIIB', 0, 42, 0, 0, 0, 1)
    header += struct.pack('<7H', len(CATEGORIES), 0, 0, 0, 0, 0, 0)
    header += struct.pack('<11I', cats_at, 0, 0, 0, 0, 0, names_at, 0, 0, 0, 0)
    cats = b''.join(struct.pack('<BHHBHBB', 0xff, 0, 0, 0, 0, 0xb4, 0x2) for _ in CATEGORIES)
    with open(path, 'wb') as f:
        f.write(header + cats + names)


def main():
    lines = ['#----------------------------- Global Properties ----------------------------#', '',
             '/outputDir:bin/$(Platform)', '/intermediateDir:obj/$(Platform)', '/platform:DesktopGL',
             '/config:', '/profile:Reach', '/compress:False', '',
             '#-------------------------------- References --------------------------------#', '',
             '#---------------------------------- Content ---------------------------------#', '']
    for entry in TEXTURES.split('\n'):
        if not entry:
            continue
        name, size, *rest = entry.split()
        width, height = map(int, size.split('x'))
        png(f'GFX/{name}.png', width, height, tint(name, rest[0] if rest else None))
        lines += [f'#begin GFX/{name}.png', '/importer:TextureImporter', '/processor:TextureProcessor',
                  '/processorParam:ColorKeyEnabled=False', '/processorParam:PremultiplyAlpha=True',
                  '/processorParam:TextureFormat=Color', f'/build:GFX/{name}.png', '']
    os.makedirs('GFX/Game_Font', exist_ok=True)
    for name, (size, style) in FONTS.items():
        with open(f'GFX/Game_Font/{name}.spritefont', 'w') as f:
            f.write(spritefont(size, style))
        lines += [f'#begin GFX/Game_Font/{name}.spritefont', '/importer:FontDescriptionImporter',
                  '/processor:FontDescriptionProcessor', '/processorParam:PremultiplyAlpha=True',
                  '/processorParam:TextureFormat=Compressed', f'/build:GFX/Game_Font/{name}.spritefont', '']
    with open('Content.mgcb', 'w') as f:
        f.write('\n'.join(lines))
    os.makedirs('Audio', exist_ok=True)
    settings('Audio/BurgerJackAudio.xgs')
    wave_bank('Audio/Music Wave Bank.xwb', 'Music Wave Bank')
    wave_bank('Audio/SFX Wave Bank.xwb', 'SFX Wave Bank')
    sound_bank('Audio/Music Sound Bank.xsb', 'Music Wave Bank', {m: 'Music' for m in MUSIC})
    sound_bank('Audio/SFX Sound Bank.xsb', 'SFX Wave Bank', SOUNDS)


if __name__ == '__main__':
    main()
