-- Tables of the POS database that the gateway reads, loaded by sqlserver.py at start.
CREATE TABLE COMPANIE (
    Name TEXT,
    SignBoardName TEXT,
    Address TEXT,
    Phone TEXT,
    TaxOffice TEXT,
    CityId INTEGER,
    TownId INTEGER,
    BranchCode TEXT
);
INSERT INTO COMPANIE VALUES ('Merkez Gıda Ticaret A.Ş.', 'Merkez Market', 'Atatürk Cad. No:1 Kadıköy', '02160000001', 'Kadıköy', 34, 1421, NULL);
INSERT INTO COMPANIE VALUES ('Merkez Gıda Ticaret A.Ş.', 'Merkez Market Şube', 'Bağdat Cad. No:2 Maltepe', '02160000002', 'Maltepe', 34, 1466, 'SUBE01');
