# Builds Norrivex and its tests, and runs them under Mono with the stand-ins of stubs/.
# Runs and tests keep their settings in a home folder of their own (build/home, build/test-home).

PACKAGES := $(or $(NUGET_PACKAGES),$(HOME)/.nuget/packages)
# The test runner, copied beside the tests: the program's own folder (Application.StartupPath,
# where modules are unpacked) is then tests/bin.
XUNIT := $(PACKAGES)/xunit.runner.console/2.9.3/tools/net472
# The plug-in module stand-ins, each with the folder of the web folder it is downloaded from.
MODULES := Sewer:Fognature RadiantPanels:PannelliRadianti SolarPanels:PannelliSolari WasteWaterSystems:Idrosanitario SoilDrainage:DrenaggioSuolo
# A display for the windows: the caller's, else a virtual one.
SHOW := $(if $(DISPLAY),,xvfb-run -a -s "-screen 0 1280x900x24")
# Where Mono keeps the program's user.config for a run from build/ (its settings, see stubs/user.config).
RUNCONFIG = build/home/.local/share/Norrivex/Norrivex.exe_Url_$(shell printf 'file://%s' "$(CURDIR)/build/Norrivex.exe" | sha1sum | cut -c1-40)/user.config

.PHONY: build test run

build:
	dotnet build tests/Norrivex.Tests.csproj
	dotnet build stubs/SqlServer/SqlServer.csproj
	for m in $(MODULES); do dotnet build stubs/Modules/Modules.csproj -p:Module=$${m%:*} -p:WebFolder=$${m#*:} || exit 1; done
	gcc -shared -fPIC -O2 -o build/libwininet.so stubs/wininet.c
	cp build/libwininet.so $(XUNIT)/* tests/bin/

test: build
	rm -rf build/test-home build/test-db && mkdir -p build/test-home
	NORRIVEX_DB=build/test-db HOME=$(CURDIR)/build/test-home XDG_CONFIG_HOME=$(CURDIR)/build/test-home/.config XDG_DATA_HOME=$(CURDIR)/build/test-home/.local/share \
		stubs/serve.sh timeout 900 $(SHOW) mono tests/bin/xunit.console.exe tests/bin/Norrivex.Tests.dll -noappdomain

run: build
	mkdir -p "$(dir $(RUNCONFIG))" && [ -f "$(RUNCONFIG)" ] || cp stubs/user.config "$(RUNCONFIG)"
	HOME=$(CURDIR)/build/home XDG_CONFIG_HOME=$(CURDIR)/build/home/.config XDG_DATA_HOME=$(CURDIR)/build/home/.local/share \
		stubs/serve.sh $(SHOW) mono build/Norrivex.exe
