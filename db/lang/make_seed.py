#!/usr/bin/env python3
"""Writes db/seed/91_language_1033.sql and 91_language_1028.sql: the English (1033) and Traditional
Chinese (1028) rows of every language key that db/seed holds in 2052.

- 2052 texts: read from db/seed/*.sql in the order the database stand-in loads them (ordinal file
  names); where a key has two texts the first one loaded wins, as WHERE NOT EXISTS makes it.
- 1033: the key -> text table db/lang/1033.tsv (key TAB text), written by hand.
- 1028: the 2052 text converted by OpenCC (Debian package opencc, config s2tw).
Empty 2052 texts stay empty. Run from anywhere: python3 db/lang/make_seed.py
"""
import os, re, subprocess, sys

ROOT = os.path.dirname(os.path.dirname(os.path.dirname(os.path.abspath(__file__))))
SEED = os.path.join(ROOT, 'db', 'seed')
OUT = {1033: '91_language_1033.sql', 1028: '91_language_1028.sql'}
ROW = re.compile(r"INSERT INTO MUTI_LANGUAGE \(Lan_Key, Lan_ID, Lan_Value\) SELECT N'((?:[^']|'')*)', (\d+), N'((?:[^']|'')*)'")


def sql(s):
    return s.replace("'", "''")


def load_2052():
    texts, seen = {}, set()
    for name in sorted(os.listdir(SEED)):
        if not name.endswith('.sql') or name in OUT.values():
            continue
        with open(os.path.join(SEED, name), encoding='utf-8-sig') as f:
            for m in ROW.finditer(f.read()):
                key, lan, value = m.group(1).replace("''", "'"), int(m.group(2)), m.group(3).replace("''", "'")
                if lan == 2052 and key.lower() not in seen:  # keys compare without case, as in SQL Server
                    seen.add(key.lower())
                    texts[key] = value
    return texts


def load_tsv(path):
    table = {}
    with open(path, encoding='utf-8') as f:
        for line in f:
            line = line.rstrip('\n')
            if line:
                key, _, text = line.partition('\t')
                table[key] = text
    return table


def s2tw(values):
    out = subprocess.run(['opencc', '-c', 's2tw'], input='\n'.join(values) + '\n', capture_output=True,
                         text=True, check=True).stdout.split('\n')
    return out[:len(values)]


def main():
    zh = load_2052()
    en = load_tsv(os.path.join(ROOT, 'db', 'lang', '1033.tsv'))
    keys = sorted(zh, key=str.lower)
    errors = []
    for k in keys:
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
    if errors:
        sys.exit('\n'.join(errors))
    tw = dict(zip(keys, s2tw([zh[k] for k in keys])))
    texts = {1033: {k: ('' if zh[k] == '' else en[k]) for k in keys}, 1028: tw}
    heads = {1033: '-- 090: English (1033) strings of every key the seed holds in 2052 (db/lang/make_seed.py from db/lang/1033.tsv)',
             1028: '-- 090: 繁體中文 (1028) strings of every key the seed holds in 2052 (db/lang/make_seed.py, OpenCC s2tw of the 2052 texts)'}
    for lan, name in OUT.items():
        with open(os.path.join(SEED, name), 'w', encoding='utf-8') as f:
            f.write(heads[lan] + '\n')
            for k in keys:
                f.write("INSERT INTO MUTI_LANGUAGE (Lan_Key, Lan_ID, Lan_Value) SELECT N'%s', %d, N'%s' WHERE NOT EXISTS "
                        "(SELECT 1 FROM MUTI_LANGUAGE WHERE Lan_Key = N'%s' AND Lan_ID = %d)\n"
                        % (sql(k), lan, sql(texts[lan][k]), sql(k), lan))
    print('%d keys written to %s' % (len(keys), ', '.join(OUT.values())))


if __name__ == '__main__':
    main()
