-- Kompakt2.db3, the unit database that SearchAhu.Search and ObrobexAhu read (from the working directory).
-- Made with: sqlite3 Kompakt2.db3 < Kompakt2.sql
-- SAMPLE DATA: the maker's database was not in the repository. The units, curves and component data below
-- are plausible samples, not product data. Curves are ';'-lists with a comma decimal, highest power first,
-- over the flow in m³/h (fan 11 coefficients, min. fan 4, casing 7, filter 2: Pa = a·q² + b·q); the fan
-- curves are those of the sample fans of the FANselect.dll / EbmPapstFan.dll stand-ins at full and 20 %
-- speed. Row 0 of HeatExchangers, WaterHeaterCooler, DCW, DCF, DHCW and DX stands for "none" (the joins
-- are inner). Coil calc strings: series;tubes per row;largest water flow dm³/h;finned height;finned
-- length;tube mm;-;rows;fin pitch ×10;circuits;connection DN (DCF: suction mm);inspection side;header;-;
-- fin thickness. Rotor calc strings: wheel diameter mm;wheel depth (0 = 200 mm). Plate calc strings:
-- the Heatex32 model type;length;width;stack;gap. Silencers A-D: type;accounting code.

CREATE TABLE SearchAhu (ID INTEGER PRIMARY KEY, AhuCode TEXT, Bypass3p1 INTEGER, Market INTEGER, AhuType INTEGER,
  AhuHeater INTEGER, AhuVersion INTEGER, AhuInspSide INTEGER, AhuController INTEGER, AhuClass INTEGER, AhuMotor INTEGER,
  Description TEXT, PerformanceID INTEGER, Stopped INTEGER);
CREATE TABLE Performance (ID INTEGER PRIMARY KEY, MaxFlow INTEGER, MaxFlow_islipduko INTEGER, CasingPd TEXT, NominalFlow INTEGER,
  MaxPressure INTEGER);
CREATE TABLE MainData (ID INTEGER PRIMARY KEY, FilterID INTEGER, HeatExchID INTEGER, WaterHeatID INTEGER, FanID INTEGER,
  Dcw1ID INTEGER, Dcw2ID INTEGER, Dcw3ID INTEGER, Dcf1ID INTEGER, Dcf2ID INTEGER, Dcf3ID INTEGER, DhcwID INTEGER, DxID INTEGER,
  ElHeatPower REAL, ElPreHeatPower REAL, A TEXT, B TEXT, C TEXT, D TEXT, E TEXT, Mass REAL, Power TEXT, Current REAL,
  Dimensions TEXT, Connections TEXT, PanelThickness INTEGER, Sketch TEXT);
CREATE TABLE Filters (ID INTEGER PRIMARY KEY, M5Pd TEXT, F7Pd TEXT, Ftype INTEGER, Fsize TEXT, FilterArea REAL);
CREATE TABLE HeatExchangers (ID INTEGER PRIMARY KEY, CalcString TEXT, Manufacturer INTEGER, Model TEXT);
CREATE TABLE WaterHeaterCooler (ID INTEGER PRIMARY KEY, kHW REAL, DHcode TEXT, ChangeOver INTEGER, CalcString TEXT);
CREATE TABLE Fans (ID INTEGER PRIMARY KEY, FanMaxCurve TEXT, FanMinCurve TEXT, Manufacturer INTEGER, FanNo TEXT, FanModel TEXT,
  WheelDiameter INTEGER, kFactor INTEGER, PmData TEXT);
CREATE TABLE DCF (ID INTEGER PRIMARY KEY, kHW REAL, CalcString TEXT, Model TEXT);
CREATE TABLE DCW (ID INTEGER PRIMARY KEY, kHW REAL, CalcString TEXT, Model TEXT);
CREATE TABLE DHCW (ID INTEGER PRIMARY KEY, kHW REAL, CalcString TEXT, Model TEXT);
CREATE TABLE DX (ID INTEGER PRIMARY KEY, kHW REAL, CalcString TEXT, Model TEXT);

-- AhuType 1 Rego, 2 Recu, 3 OTK, 4 CF, 5 RHP; AhuHeater 1 electric, 2 water, 3 none, 4 DX; AhuVersion 1 horizontal,
-- 2 vertical; AhuInspSide 1 right, 2 left; AhuController 3 C5.1, 4 C6; AhuClass 1 Kompakt, 2 Domekt; AhuMotor 1 EC.
INSERT INTO SearchAhu VALUES (1, 'Domekt R 700 H', 0, 0, 1, 2, 1, 2, 4, 2, 1, '', 1, NULL);
INSERT INTO SearchAhu VALUES (2, 'Domekt CF 700 V', 0, 0, 4, 1, 2, 1, 3, 2, 1, '', 1, NULL);
INSERT INTO SearchAhu VALUES (3, 'Domekt RHP 800 H', 0, 0, 5, 4, 1, 2, 3, 2, 1, '', 2, NULL);
INSERT INTO SearchAhu VALUES (4, 'Kompakt OTK 1000 H', 0, 0, 3, 1, 1, 1, 4, 1, 1, '', 3, NULL);
INSERT INTO SearchAhu VALUES (5, 'Domekt R 700 V', 0, 0, 1, 2, 2, 1, 3, 2, 1, '', 1, NULL);
INSERT INTO SearchAhu VALUES (6, 'Domekt CF 700 H', 0, 0, 4, 4, 1, 2, 3, 2, 1, '', 1, NULL);

INSERT INTO Performance VALUES (1, 850, 800, '0;0;0;0;0,00012;0;0', 700, 500);
INSERT INTO Performance VALUES (2, 950, 900, '0;0;0;0;0,0001;0;0', 800, 500);
INSERT INTO Performance VALUES (3, 1200, 1150, '0;0;0;0;0,00006;0;0', 1000, 600);

INSERT INTO MainData VALUES (1, 1, 1, 1, 1, 1, 2, 0, 1, 0, 0, 1, 0, 0, 0,
  'SLU-250-900;745300125', 'SLU-250-900;745300125', 'SLU-250-600;745300126', 'SLU-250-600;745300126', '',
  95, '1~230V/50Hz', 3.2, '1100x700x600', 'Ø250', 30, 'DomektRH');
INSERT INTO MainData VALUES (2, 1, 2, 0, 3, 0, 0, 0, 0, 0, 0, 0, 0, 2.0, 1.2, '', '', '', '', '',
  110, '1~230V/50Hz', 12.5, '800x1300x650', 'Ø250', 30, 'DomektCFV');
INSERT INTO MainData VALUES (3, 1, 3, 0, 2, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, '', '', '', '', '',
  160, '3~400V/50Hz', 9.6, '1500x850x700', 'Ø315', 45, 'DomektRHPH');
INSERT INTO MainData VALUES (4, 2, 0, 0, 4, 0, 0, 0, 0, 0, 0, 0, 0, 6.0, 0, '', '', '', '', '',
  70, '3~400V/50Hz', 11.0, '1200x500x600', '500x300', 45, 'KompaktOTKH');
INSERT INTO MainData VALUES (5, 1, 1, 2, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, '', '', '', '', '',
  98, '1~230V/50Hz', 3.2, '700x1150x600', 'Ø250', 30, 'DomektRV');
INSERT INTO MainData VALUES (6, 1, 2, 0, 3, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, '', '', '', '', '',
  115, '1~230V/50Hz', 3.0, '1300x800x650', 'Ø250', 30, 'DomektCFH');

INSERT INTO Filters VALUES (1, '0,00003;0,02', '0,00005;0,03', 1, '500x300x46', 0.3);
INSERT INTO Filters VALUES (2, '0,00002;0,015', '0,000035;0,025', 2, '592x287x300', 0.5);

INSERT INTO HeatExchangers VALUES (0, '', 0, '');
INSERT INTO HeatExchangers VALUES (1, '500;0', 1, 'ROT-500-200');
INSERT INTO HeatExchangers VALUES (2, 'CF;600;300;400;2.5', 2, 'CF-600-300');
INSERT INTO HeatExchangers VALUES (3, '600;0', 1, 'ROT-600-200');

INSERT INTO WaterHeaterCooler VALUES (0, 0, '', 0, '');
INSERT INTO WaterHeaterCooler VALUES (1, 0.00002, '', 0, 'W;8;900;300;500;10;0;2;25;4;15;0;20;0;0,12');
INSERT INTO WaterHeaterCooler VALUES (2, 0.00003, '', 1, 'HCW;10;1500;350;500;10;0;4;25;6;20;0;20;0;0,12');

INSERT INTO Fans VALUES (1, '0;0;0;0;0;0;0;0;-0,000026253099;0;1198,210275', '0;-0,000026253099;0;47,92841101', 1, '71001', 'R3G355AX5690', 355, 0, '');
INSERT INTO Fans VALUES (2, '0;0;0;0;0;0;0;0;-0,000016287485;0;1264,625311', '0;-0,000016287485;0;50,58501242', 1, '71002', 'R3G400AQ3101', 400, 0, '');
INSERT INTO Fans VALUES (3, '0;0;0;0;0;0;0;0;-0,000053477476;0;1163,422058', '0;-0,000053477476;0;46,53688232', 2, '116850', 'GR31C-ZID.DG.CR', 315, 11, '');
INSERT INTO Fans VALUES (4, '0;0;0;0;0;0;0;0;-0,000020567104;0;1302,787781', '0;-0,000020567104;0;52,11151124', 2, '116856', 'GR40C-ZID.GG.CR', 400, 18, '');

INSERT INTO DCW VALUES (0, 0, '', '');
INSERT INTO DCW VALUES (1, 0.00003, 'DCW;10;1500;350;500;10;0;4;25;6;20;0;20;0;0,12', 'DCW-500x350-4R');
INSERT INTO DCW VALUES (2, 0.00003, 'DCW;12;2500;400;600;10;0;6;25;8;25;0;25;0;0,12', 'DCW-600x400-6R');
INSERT INTO DCF VALUES (0, 0, '', '');
INSERT INTO DCF VALUES (1, 0.00003, 'DCF;10;0;350;500;10;0;4;25;6;16;0;0;0;0,12', 'DCF-500x350-4R');
INSERT INTO DHCW VALUES (0, 0, '', '');
INSERT INTO DHCW VALUES (1, 0.00002, 'DHCW;10;1200;350;500;10;0;3;25;6;20;0;20;0;0,12', 'DHCW-500x350-3R');
INSERT INTO DX VALUES (0, 0, '', '');
INSERT INTO DX VALUES (1, 0.00003, 'DX;10;0;350;500;10;0;4;25;6;16;0;0;0;0,12', 'DX-500x350-4R');
