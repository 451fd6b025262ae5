MCS = mcs
SQLITE = -r:Mono.Data.Sqlite.dll -r:System.Data.dll
GUI = -pkg:glade-sharp-2.0 -r:VistaDB.dll -resource:src/gui.glade,gui.glade

GladeApp.exe: src/*.cs src/gui.glade VistaDB.dll
	$(MCS) -out:$@ $(GUI) src/*.cs

VistaDB.dll: stubs/VistaDB.cs
	$(MCS) -target:library -out:$@ $(SQLITE) $<

Tests.dll: tests/*.cs src/*.cs src/gui.glade VistaDB.dll
	$(MCS) -target:library -out:$@ $(GUI) $(SQLITE) -pkg:nunit src/*.cs tests/*.cs

test: Tests.dll
	xvfb-run -a nunit-console -nologo -noresult Tests.dll

run: GladeApp.exe
	mono GladeApp.exe

clean:
	rm -f *.exe *.dll *.mdb VistaDBAtMono.vdb3

.PHONY: test run clean
