# make: web/bin/Welririx.dll; make test: the NUnit tests, then each start link of the served program; make run: serve on http://127.0.0.1:8080/
SRC := $(shell find src -name '*.cs')
REFS := -r:System.Web -r:System.Data -r:System.Configuration -r:Mono.Data.Sqlite

web/bin/Welririx.dll: $(SRC) src/API/Welririx/Resources/Strings.txt src/API/Welririx/Core/Data/schema.sql
	mkdir -p web/bin web/App_Data obj
	resgen src/API/Welririx/Resources/Strings.txt obj/Welririx.Resources.Strings.resources
	mcs -target:library -nowarn:169,414,649 -out:$@ $(REFS) -resource:obj/Welririx.Resources.Strings.resources \
		-resource:src/API/Welririx/Core/Data/schema.sql,schema.sql $(SRC)

test: web/bin/Welririx.dll
	cp web/bin/Welririx.dll obj/
	mcs -target:library -out:obj/Tests.dll $(REFS) -r:obj/Welririx.dll -pkg:nunit tests/*.cs
	nunit-console -nologo obj/Tests.dll -xml=obj/TestResult.xml
	web/serve --try

run: web/bin/Welririx.dll
	web/serve

.PHONY: test run
