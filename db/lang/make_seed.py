#!/usr/bin/env python3
"""Writes db/seed/91_language_1033.sql and 91_language_1028.sql: the English (1033) and Traditional
Chinese (1028) rows of every language key that db/seed holds in 2052.

- 2052 texts: read from db/seed/*.sql in the order the database stand-in loads them (ordinal file
  names); where a key has two texts the first one loaded wins, as WHERE NOT EXISTS makes it.
- 1033: the key -> text table db/lang/1033.tsv (key TAB text), written by hand.
- 1028: the 2052 text converted by OpenCC (Debian package opencc, config s2tw).
Empty 2052 texts stay empty. A key whose own seed file already gives it a 1033 (1028) row keeps
that row and is left out here; a new 2052 key without one stops the script until 1033.tsv has it.

Also writes 92_language_code_descr.sql: the dictionary (CODE_DESCR) descriptions are language keys
(MutiLanguageHelper translates CDE_CODE_DESCR; DictionaryInfo keeps each entry's texts under it), and
the seed's descriptions are Chinese texts with no rows yet: each gets its 2052 row (the text itself),
1033 (db/lang/1033_codes.tsv) and 1028 (OpenCC s2tw). Names (NAMES) stay as they are, with no rows.
Run from anywhere: python3 db/lang/make_seed.py
"""
import os, re, subprocess, sys

ROOT = os.path.dirname(os.path.dirname(os.path.dirname(os.path.abspath(__file__))))
SEED = os.path.join(ROOT, 'db', 'seed')
OUT = {1033: '91_language_1033.sql', 1028: '91_language_1028.sql'}
CODES_OUT = '92_language_code_descr.sql'
NAMES = {'Email', 'MSN', 'QQ', 'LiMing', 'Winic'}  # dictionary entries that are names: the same in every language
CODE = re.compile(r"INSERT INTO CODE_DESCR \(CDE_INT_TYP_CD, CDE_CODE, CDE_CODE_NUM, CDE_CODE_DESCR[^)]*\) (?:SELECT |VALUES \()"
                  r"N'((?:[^']|'')*)', N'((?:[^']|'')*)', -?\d+, N'((?:[^']|'')*)'")
ROW = re.compile(r"INSERT INTO MUTI_LANGUAGE \(Lan_Key, Lan_ID, Lan_Value\) SELECT N'((?:[^']|'')*)', (\d+), N'((?:[^']|'')*)'")


def sql(s):
    return s.replace("'", "''")


def seed_files():
    for name in sorted(os.listdir(SEED)):
        if name.endswith('.sql') and name not in OUT.values() and name != CODES_OUT:
            with open(os.path.join(SEED, name), encoding='utf-8-sig') as f:
                yield f.read()


def load_codes():
    first = {}
    for text in seed_files():
        for m in CODE.finditer(text):
            first.setdefault((m.group(1).lower(), m.group(2).replace("''", "'").lower()), m.group(3).replace("''", "'"))
    return sorted(set(first.values()))


def load_rows():
    """Lan_ID -> {key: text} of the other seed files, the first row loaded of each key and language."""
    rows, seen = {}, set()
    for text in seed_files():
        for m in ROW.finditer(text):
            key, lan, value = m.group(1).replace("''", "'"), int(m.group(2)), m.group(3).replace("''", "'")
            if (key.lower(), lan) not in seen:  # keys compare without case, as in SQL Server
                seen.add((key.lower(), lan))
                rows.setdefault(lan, {})[key] = value
    return rows


def load_tsv(path):
    table = {}
    with open(path, encoding='utf-8') as f:
        for line in f:
            line = line.rstrip('\n')
            if line:
                key, _, text = line.partition('\t')
                table[key] = text
    return table


FIX_1028 = {'籤核': '簽核', '衝消': '沖消'}  # words OpenCC converts with the wrong character (checked by hand)


def s2tw(values):
    out = subprocess.run(['opencc', '-c', 's2tw'], input='\n'.join(values) + '\n', capture_output=True,
                         text=True, check=True).stdout.split('\n')[:len(values)]
    for wrong, right in FIX_1028.items():
        out = [v.replace(wrong, right) for v in out]
    return out


def row(key, lan, value):
    return ("INSERT INTO MUTI_LANGUAGE (Lan_Key, Lan_ID, Lan_Value) SELECT N'%s', %d, N'%s' WHERE NOT EXISTS "
            "(SELECT 1 FROM MUTI_LANGUAGE WHERE Lan_Key = N'%s' AND Lan_ID = %d)\n" % (sql(key), lan, sql(value), sql(key), lan))


def main():
    rows = load_rows()
    zh = rows[2052]
    # keys that a part's seed file already gives its own 1033 / 1028 row keep it
    keys_of = {lan: sorted((k for k in zh if k.lower() not in {o.lower() for o in rows.get(lan, {})}), key=str.lower)
               for lan in OUT}
    en = load_tsv(os.path.join(ROOT, 'db', 'lang', '1033.tsv'))
    codes_en = load_tsv(os.path.join(ROOT, 'db', 'lang', '1033_codes.tsv'))
    known = {k.lower() for k in zh}
    codes = [c for c in load_codes() if c and c not in NAMES and c.lower() not in known]
    errors = []
    for k in keys_of[1033]:
        if zh[k] == '':
            continue
        if k not in en:
            errors.append('no English text: ' + k)
            continue
        if sorted(re.findall(r'\{\d+\}', zh[k])) != sorted(re.findall(r'\{\d+\}', en[k])):
            errors.append('placeholders differ: ' + k)
        if ('newline' in zh[k]) != ('newline' in en[k]):
            errors.append('newline marker differs: ' + k)
        if "'" in en[k] or '"' in en[k]:  # texts go into script strings and attributes as they are
            errors.append('quote in English text: ' + k)
    errors += ['English text of a key the seed does not hold: ' + k for k in en if k not in zh]
    errors += ['no English text of the dictionary entry: ' + c for c in codes if c not in codes_en]
    errors += ['English text of a dictionary entry the seed does not hold: ' + c for c in codes_en if c not in codes]
    errors += ['quote in English text: ' + c for c in codes_en if "'" in codes_en[c] or '"' in codes_en[c]]
    if errors:
        sys.exit('\n'.join(errors))
    texts = {1033: {k: ('' if zh[k] == '' else en[k]) for k in keys_of[1033]},
             1028: dict(zip(keys_of[1028], s2tw([zh[k] for k in keys_of[1028]])))}
    heads = {1033: '-- 090: English (1033) strings of every key the seed holds in 2052 (db/lang/make_seed.py from db/lang/1033.tsv)',
             1028: '-- 090: 繁體中文 (1028) strings of every key the seed holds in 2052 (db/lang/make_seed.py, OpenCC s2tw of the 2052 texts)'}
    for lan, name in OUT.items():
        with open(os.path.join(SEED, name), 'w', encoding='utf-8') as f:
            f.write(heads[lan] + '\n')
            for k in keys_of[lan]:
                f.write(row(k, lan, texts[lan][k]))
    codes_tw = s2tw(codes)
    with open(os.path.join(SEED, CODES_OUT), 'w', encoding='utf-8') as f:
        f.write('-- 090: the dictionary descriptions (CODE_DESCR.CDE_CODE_DESCR) are language keys; the seed\'s Chinese texts\n'
                '-- in 简体中文 (2052), English (1033) and 繁體中文 (1028) (db/lang/make_seed.py from db/lang/1033_codes.tsv)\n')
        for c, tw in zip(codes, codes_tw):
            f.write(row(c, 2052, c) + row(c, 1033, codes_en[c]) + row(c, 1028, tw))
    print('%d / %d keys written to %s; %d dictionary entries to %s'
          % (len(keys_of[1033]), len(keys_of[1028]), ', '.join(OUT.values()), len(codes), CODES_OUT))


if __name__ == '__main__':
    main()
