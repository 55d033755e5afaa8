-- Schema of bralenexMobile.sdf, the program's database (on SQLite here).
CREATE TABLE Medicamentos (
    ID int,
    [GRUPO FARMACOTERAPÊUTICO] nvarchar(255),
    [SUBGRUPO FARMACOTERAPÊUTICO] nvarchar(255),
    [DCI/GENÉRICO] nvarchar(255),
    [DOSAGEM] nvarchar(100),
    [FORMA FARMACÊUTICA] nvarchar(100),
    [DIMENSÃO EMBAL/NºUNID/VOLUME] nvarchar(100),
    [TITULAR DE AIM] nvarchar(255),
    [PREÇO EMBAL#(€)] float,
    [TAXA COMP#] float,
    [Nº REGISTO] nvarchar(50)
);

CREATE TABLE Configuracao (
    VersaoBD int,
    VersaoSOFT int,
    Servidor nvarchar(255),
    DeviceID nvarchar(100)
);

-- Servidor: the update server; here the stand-in in stubs/ on this machine.
INSERT INTO Configuracao (VersaoBD, VersaoSOFT, Servidor) VALUES (0, 1, 'http://127.0.0.1:8089/Guia/sync.aspx');
