#!/usr/bin/env python3
"""Rewrites build/KeptOut.props: builds Torlafen.dll and keeps out every file with an error, until it builds.
Files named in build/KeptOut.fixed (second copies, left-out files) always stay out.
Usage: python3 build/keptout.py [--scratch DIR] [--props FILE] [--seed LIST] (a FILE of one's own is built with -p:KeptOutProps=FILE;
LIST: repo-relative paths to keep out from the start, e.g. a list made by a faster all-errors check)"""
import glob, os, re, subprocess, sys

root = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))
props = sys.argv[sys.argv.index('--props') + 1] if '--props' in sys.argv else os.path.join(root, 'build', 'KeptOut.props')
scratch = sys.argv[sys.argv.index('--scratch') + 1] if '--scratch' in sys.argv else '/tmp/keptout'
proj = os.path.join(root, 'build', 'Torlafen', 'Torlafen.csproj')
# The folders of the other programs and of FentaTo.dll, which Torlafen.csproj leaves out (OtherPrograms).
others = [p.replace('$(Root)', '').replace('\\**', '').replace('\\', '/') for p in re.search(r'<OtherPrograms>(.*)</OtherPrograms>', open(proj).read()).group(1).split(';')]
fixed_path = os.path.join(root, 'build', 'KeptOut.fixed')
fixed = set(l.strip() for l in open(fixed_path) if l.strip() and not l.startswith('#')) if os.path.exists(fixed_path) else set()


def write(out):
    with open(props, 'w') as fh:
        fh.write('<Project>\n  <!-- The one list of files kept out of the build until they compile (made by build/keptout.py).'
                 ' -p:AllParts=true builds every file but the second copies of build/KeptOut.fixed. -->\n  <ItemGroup>\n')
        fh.write('\n'.join('    <Compile Remove="$(Root)%s" />' % f.replace('/', '\\') for f in sorted(fixed)) + '\n  </ItemGroup>\n')
        fh.write('  <ItemGroup Condition="\'$(AllParts)\' != \'true\'">\n')
        fh.write('\n'.join('    <Compile Remove="$(Root)%s" />' % f.replace('/', '\\') for f in sorted(out - fixed)) + '\n  </ItemGroup>\n</Project>\n')


out = set(fixed)
if '--seed' in sys.argv:
    out |= set(l.strip() for l in open(sys.argv[sys.argv.index('--seed') + 1]) if l.strip())
while True:
    write(out)
    r = subprocess.run(['dotnet', 'build', proj, '-p:Scratch=' + scratch, '-p:KeptOutProps=' + props, '-nologo', '-clp:ErrorsOnly'],
                       capture_output=True, text=True, cwd=root)
    bad = set()
    for m in re.finditer(r'^(?:/work/\S+?/)?(src/[^(]+\.cs)\(\d+,\d+\): error', r.stdout, re.M):
        bad.add(m.group(1))
    for m in re.finditer(r'^(\S+\.cs)\(\d+,\d+\): error', r.stdout, re.M):
        rel = os.path.relpath(m.group(1), root)
        if rel.startswith('src/'):
            bad.add(rel)
    if not bad:
        if r.returncode != 0:
            print(r.stdout[-3000:])
            sys.exit(1)
        break
    out |= bad
    print('kept out', len(out), file=sys.stderr)
inBuild = [f for f in glob.glob(os.path.join(root, 'src', '**', '*.cs'), recursive=True) if not any(os.path.relpath(f, root).startswith(o + '/') for o in others)]
print('in the build:', len(inBuild) - len(out), 'kept out:', len(out))
