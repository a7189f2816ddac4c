-- The Norrivex database: the tables that the program reads and writes, the seed that its jobs
-- need and the stored procedures. The SQL Server stand-in (stubs/SqlServer) loads it into each
-- new catalog, the online database and the local one.

CREATE TABLE Business (
    CODE nvarchar(10) NOT NULL,
    Lingua nvarchar(2) NOT NULL,
    Descrizione nvarchar(100) NOT NULL,
    PRIMARY KEY (CODE, Lingua)
);

CREATE TABLE Utente (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Nome nvarchar(50),
    Cognome nvarchar(50),
    Email nvarchar(100),
    Telefono nvarchar(30),
    Regione nvarchar(50),
    Provincia nvarchar(50),
    Attivita nvarchar(100),
    Paese bit,
    Tipo nvarchar(20),
    Disabilitato bit
);

CREATE TABLE province (
    Regione nvarchar(50) NOT NULL,
    Provincia nvarchar(50) NOT NULL
);

CREATE TABLE TipiUtente (
    email nvarchar(100) NOT NULL PRIMARY KEY,
    tipo_utente nvarchar(20) NOT NULL
);

CREATE TABLE InfoDLL (
    NomeDll nvarchar(50) NOT NULL PRIMARY KEY,
    Versione nvarchar(20) NOT NULL,
    Scaricabile bit NOT NULL,
    NomeCartellaWeb nvarchar(100) NOT NULL
);

CREATE TABLE FilesDownload (
    NomeDll nvarchar(50) NOT NULL,
    Percorso nvarchar(100),
    NomeFile nvarchar(100) NOT NULL,
    MostraZipFiles bit NOT NULL
);

-- The catalogue tree: the children of a node are the rows whose Percorso is the node's path (the
-- values from the root, separated by commas); ID_prod is the product of a leaf, negative for a
-- category.
CREATE TABLE Catalogo (
    Percorso nvarchar(200) NOT NULL,
    Valore nvarchar(50) NOT NULL,
    Testo_it nvarchar(100) NOT NULL,
    Testo_en nvarchar(100) NOT NULL,
    ID_prod int NOT NULL,
    Ordine int NOT NULL
);

CREATE TABLE Prodotti (
    ID int NOT NULL PRIMARY KEY,
    Item_it nvarchar(100), Item_en nvarchar(100),
    Codice nvarchar(20), DN int, DN1 int, DN2 int, AngoloAlfa int,
    Joint_it nvarchar(50), Joint_en nvarchar(50), Color_it nvarchar(30), Color_en nvarchar(30),
    Norma nvarchar(30), Tassello nvarchar(20),
    D1 float, H float, S float, S1 float, Z float, Z1 float, Z2 float, Z3 float,
    L float, L1 float, L2 float, L3 float, L4 float, L5 float, L6 float,
    SN int, Offset int, Piattello nvarchar(20), Inox nvarchar(20), CAD nvarchar(50), Foto nvarchar(50)
);

INSERT INTO Business (CODE, Lingua, Descrizione) VALUES
    ('IDR', 'it', 'Idraulico'), ('IDR', 'en', 'Plumber'),
    ('TER', 'it', 'Termotecnico'), ('TER', 'en', 'Heating engineer'),
    ('PRO', 'it', 'Progettista'), ('PRO', 'en', 'Designer'),
    ('EDI', 'it', 'Impresa edile'), ('EDI', 'en', 'Building contractor'),
    ('RIV', 'it', 'Rivenditore'), ('RIV', 'en', 'Dealer'),
    ('ALT', 'it', 'Altro'), ('ALT', 'en', 'Other');

INSERT INTO Utente (Nome, Cognome, Email, Telefono, Regione, Provincia, Attivita, Paese, Tipo, Disabilitato) VALUES
    ('Giulia', 'Bianchi', 'giulia.bianchi@example.it', '02 1234567', 'Lombardia', 'Milano', 'Idraulico', 1, 'Generico', 0),
    ('Luca', 'Verdi', 'luca.verdi@example.it', '045 7654321', 'Veneto', 'Verona', 'Progettista', 1, 'Agente', 1),
    ('Anna', 'Neri', 'anna.neri@example.com', '+44 20 1234567', '', '', 'Designer', 0, 'Interno', NULL);

INSERT INTO TipiUtente (email, tipo_utente) VALUES
    ('agente@example.it', 'Agente'),
    ('interno@example.it', 'Interno'),
    ('luca.verdi@example.it', 'Agente'),
    ('anna.neri@example.com', 'Interno');

INSERT INTO province (Regione, Provincia) VALUES
    ('Abruzzo', 'L''Aquila'), ('Abruzzo', 'Teramo'), ('Abruzzo', 'Pescara'), ('Abruzzo', 'Chieti'),
    ('Basilicata', 'Potenza'), ('Basilicata', 'Matera'),
    ('Calabria', 'Catanzaro'), ('Calabria', 'Cosenza'), ('Calabria', 'Crotone'), ('Calabria', 'Reggio Calabria'), ('Calabria', 'Vibo Valentia'),
    ('Campania', 'Napoli'), ('Campania', 'Avellino'), ('Campania', 'Benevento'), ('Campania', 'Caserta'), ('Campania', 'Salerno'),
    ('Emilia-Romagna', 'Bologna'), ('Emilia-Romagna', 'Ferrara'), ('Emilia-Romagna', 'Forlì-Cesena'), ('Emilia-Romagna', 'Modena'), ('Emilia-Romagna', 'Parma'), ('Emilia-Romagna', 'Piacenza'), ('Emilia-Romagna', 'Ravenna'), ('Emilia-Romagna', 'Reggio Emilia'), ('Emilia-Romagna', 'Rimini'),
    ('Friuli-Venezia Giulia', 'Trieste'), ('Friuli-Venezia Giulia', 'Gorizia'), ('Friuli-Venezia Giulia', 'Pordenone'), ('Friuli-Venezia Giulia', 'Udine'),
    ('Lazio', 'Roma'), ('Lazio', 'Frosinone'), ('Lazio', 'Latina'), ('Lazio', 'Rieti'), ('Lazio', 'Viterbo'),
    ('Liguria', 'Genova'), ('Liguria', 'Imperia'), ('Liguria', 'La Spezia'), ('Liguria', 'Savona'),
    ('Lombardia', 'Milano'), ('Lombardia', 'Bergamo'), ('Lombardia', 'Brescia'), ('Lombardia', 'Como'), ('Lombardia', 'Cremona'), ('Lombardia', 'Lecco'), ('Lombardia', 'Lodi'), ('Lombardia', 'Mantova'), ('Lombardia', 'Monza e Brianza'), ('Lombardia', 'Pavia'), ('Lombardia', 'Sondrio'), ('Lombardia', 'Varese'),
    ('Marche', 'Ancona'), ('Marche', 'Ascoli Piceno'), ('Marche', 'Fermo'), ('Marche', 'Macerata'), ('Marche', 'Pesaro e Urbino'),
    ('Molise', 'Campobasso'), ('Molise', 'Isernia'),
    ('Piemonte', 'Torino'), ('Piemonte', 'Alessandria'), ('Piemonte', 'Asti'), ('Piemonte', 'Biella'), ('Piemonte', 'Cuneo'), ('Piemonte', 'Novara'), ('Piemonte', 'Verbano-Cusio-Ossola'), ('Piemonte', 'Vercelli'),
    ('Puglia', 'Bari'), ('Puglia', 'Barletta-Andria-Trani'), ('Puglia', 'Brindisi'), ('Puglia', 'Foggia'), ('Puglia', 'Lecce'), ('Puglia', 'Taranto'),
    ('Sardegna', 'Cagliari'), ('Sardegna', 'Nuoro'), ('Sardegna', 'Oristano'), ('Sardegna', 'Sassari'), ('Sardegna', 'Sud Sardegna'),
    ('Sicilia', 'Palermo'), ('Sicilia', 'Agrigento'), ('Sicilia', 'Caltanissetta'), ('Sicilia', 'Catania'), ('Sicilia', 'Enna'), ('Sicilia', 'Messina'), ('Sicilia', 'Ragusa'), ('Sicilia', 'Siracusa'), ('Sicilia', 'Trapani'),
    ('Toscana', 'Firenze'), ('Toscana', 'Arezzo'), ('Toscana', 'Grosseto'), ('Toscana', 'Livorno'), ('Toscana', 'Lucca'), ('Toscana', 'Massa-Carrara'), ('Toscana', 'Pisa'), ('Toscana', 'Pistoia'), ('Toscana', 'Prato'), ('Toscana', 'Siena'),
    ('Trentino-Alto Adige', 'Trento'), ('Trentino-Alto Adige', 'Bolzano'),
    ('Umbria', 'Perugia'), ('Umbria', 'Terni'),
    ('Valle d''Aosta', 'Aosta'),
    ('Veneto', 'Venezia'), ('Veneto', 'Belluno'), ('Veneto', 'Padova'), ('Veneto', 'Rovigo'), ('Veneto', 'Treviso'), ('Veneto', 'Verona'), ('Veneto', 'Vicenza');

INSERT INTO InfoDLL (NomeDll, Versione, Scaricabile, NomeCartellaWeb) VALUES
    ('Fognature', '1.0.0.0', 1, 'Fognature'),
    ('Pannelli_radianti', '1.0.0.0', 1, 'PannelliRadianti'),
    ('Pannelli_solari', '1.0.0.0', 1, 'PannelliSolari'),
    ('Idrosanitario', '1.0.0.0', 1, 'Idrosanitario'),
    ('Drenaggio_suolo', '1.0.0.0', 1, 'DrenaggioSuolo');

INSERT INTO FilesDownload (NomeDll, Percorso, NomeFile, MostraZipFiles) VALUES
    ('Fognature', 'Moduli', 'Sewer.zip', 1),
    ('Pannelli_radianti', 'Moduli', 'RadiantPanels.zip', 1),
    ('Pannelli_solari', 'Moduli', 'SolarPanels.zip', 1),
    ('Idrosanitario', 'Moduli', 'WasteWaterSystems.zip', 1),
    ('Drenaggio_suolo', 'Moduli', 'SoilDrainage.zip', 0);

INSERT INTO Catalogo (Percorso, Valore, Testo_it, Testo_en, ID_prod, Ordine) VALUES
    ('0', 'TUBI', 'Tubi', 'Pipes', -1, 1),
    ('0', 'RACC', 'Raccordi', 'Fittings', -2, 2),
    ('0,TUBI', 'PVC', 'Tubi in PVC', 'PVC pipes', -3, 1),
    ('0,TUBI', 'PP', 'Tubi in PP', 'PP pipes', -4, 2),
    ('0,TUBI,PVC', 'T110', 'Tubo SN4 DN110', 'SN4 pipe DN110', 1, 1),
    ('0,TUBI,PVC', 'T160', 'Tubo SN8 DN160', 'SN8 pipe DN160', 2, 2),
    ('0,TUBI,PP', 'C200', 'Tubo corrugato DN200', 'Corrugated pipe DN200', 3, 1),
    ('0,RACC', 'CURVE', 'Curve', 'Bends', -5, 1),
    ('0,RACC', 'BRAGHE', 'Braghe', 'Branches', -6, 2),
    ('0,RACC,CURVE', 'CU45', 'Curva 45° DN110', '45° bend DN110', 4, 1),
    ('0,RACC,CURVE', 'CU87', 'Curva 87° DN160', '87° bend DN160', 5, 2),
    ('0,RACC,BRAGHE', 'BR45', 'Braga 45° DN110', '45° branch DN110', 6, 1);

INSERT INTO Prodotti (ID, Item_it, Item_en, Codice, DN, DN1, DN2, AngoloAlfa, Joint_it, Joint_en, Color_it, Color_en,
    Norma, Tassello, D1, H, S, S1, Z, Z1, Z2, Z3, L, L1, L2, L3, L4, L5, L6, SN, Offset, Piattello, Inox, CAD, Foto) VALUES
    (1, 'Tubo PVC SN4', 'PVC pipe SN4', 'TP110SN4', 110, NULL, NULL, NULL, 'Bicchiere', 'Socket', 'Arancio', 'Orange',
     'EN 1401', 'SN4', 110, NULL, 3.2, NULL, NULL, NULL, NULL, NULL, 3000, 95, NULL, NULL, NULL, NULL, NULL, 4, NULL, NULL, NULL, 'TP110SN4.dwg', 'TP110SN4.jpg'),
    (2, 'Tubo PVC SN8', 'PVC pipe SN8', 'TP160SN8', 160, NULL, NULL, NULL, 'Bicchiere', 'Socket', 'Arancio', 'Orange',
     'EN 1401', 'SN8', 160, NULL, 4.7, NULL, NULL, NULL, NULL, NULL, 3000, 120, NULL, NULL, NULL, NULL, NULL, 8, NULL, NULL, NULL, 'TP160SN8.dwg', 'TP160SN8.jpg'),
    (3, 'Tubo corrugato PP', 'Corrugated PP pipe', 'TC200', 200, NULL, NULL, NULL, 'Manicotto', 'Coupler', 'Nero', 'Black',
     'EN 13476', 'SN8', 200, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 6000, NULL, NULL, NULL, NULL, NULL, NULL, 8, NULL, NULL, NULL, 'TC200.dwg', 'TC200.jpg'),
    (4, 'Curva 45°', '45° bend', 'CU45110', 110, NULL, NULL, 45, 'Bicchiere', 'Socket', 'Arancio', 'Orange',
     'EN 1401', NULL, 110, NULL, 3.2, NULL, 26, 30, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'CU45110.dwg', 'CU45110.jpg'),
    (5, 'Curva 87°', '87° bend', 'CU87160', 160, NULL, NULL, 87, 'Bicchiere', 'Socket', 'Arancio', 'Orange',
     'EN 1401', NULL, 160, NULL, 4.7, NULL, 90, 95, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'CU87160.dwg', 'CU87160.jpg'),
    (6, 'Braga 45°', '45° branch', 'BR45110', 110, 110, 110, 45, 'Bicchiere', 'Socket', 'Arancio', 'Orange',
     'EN 1401', NULL, 110, NULL, 3.2, 3.2, 25, 134, 134, NULL, 280, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 'BR45110.dwg', 'BR45110.jpg');
GO

CREATE PROCEDURE GetBusiness @param1 nvarchar(2) AS
SELECT Descrizione AS value FROM Business WHERE Lingua = @param1 ORDER BY Descrizione
GO

CREATE PROCEDURE GetNodeCatalog @language nvarchar(2), @path nvarchar(200) AS
SELECT CASE WHEN @language = 'en' THEN Testo_en ELSE Testo_it END AS text_node, Valore AS value_node, ID_prod
FROM Catalogo WHERE Percorso = @path ORDER BY Ordine
GO

CREATE PROCEDURE GetProduct @language nvarchar(2), @id int AS
SELECT CASE WHEN @language = 'en' THEN Item_en ELSE Item_it END AS Item, Codice, DN, DN1, DN2, AngoloAlfa,
    CASE WHEN @language = 'en' THEN Joint_en ELSE Joint_it END AS [Joint],
    CASE WHEN @language = 'en' THEN Color_en ELSE Color_it END AS Color,
    Norma, Tassello, D1, H, S, S1, Z, Z1, Z2, Z3, L, L1, L2, L3, L4, L5, L6, SN, Offset, Piattello, Inox, CAD, Foto
FROM Prodotti WHERE ID = @id
GO
