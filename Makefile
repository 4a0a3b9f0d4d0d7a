# Builds the program, the stand-ins in stubs/ and the tests into build/; `make check` also runs the tests.
MONO_CFLAGS := $(shell pkg-config --cflags mono-2)

all:
	xbuild /nologo /verbosity:quiet tests/MobileFileWriter.Tests.csproj
	gcc -shared -fPIC -Wall $(MONO_CFLAGS) -Wl,-soname,libUSER32.DLL.so -o build/libUSER32.DLL.so stubs/user32.c
	gcc -shared -fPIC -Wall -o build/libmtapi.so stubs/mtapi.c -Lbuild -l:libUSER32.DLL.so -Wl,-rpath,'$$ORIGIN' -lpthread

check: all
	HOME=$$(mktemp -d) xvfb-run -a nunit-console -nologo -noshadow -noresult build/MobileFileWriter.Tests.dll

.PHONY: all check
