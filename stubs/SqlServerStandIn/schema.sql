-- Exemple de schéma pour le serveur de remplacement (types SQL Server).
CREATE TABLE Produits (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Libelle nvarchar(50) NOT NULL,
    Description nvarchar(max) NULL,
    Prix decimal(18,2) NOT NULL,
    EnStock bit NOT NULL,
    DateCreation datetime NOT NULL,
    DateModification datetimeoffset NULL,
    Reference uniqueidentifier NULL
);

CREATE TABLE Categories (
    Id int NOT NULL PRIMARY KEY,
    Nom nvarchar(100) NOT NULL,
    Ordre int NULL,
    Code char(3) NOT NULL,
    Contexte varchar(200) NOT NULL,
    Niveau smallint NOT NULL,
    NombreProduits bigint NOT NULL,
    DateDebut date NOT NULL
);

CREATE TABLE Avis (
    Id int NOT NULL PRIMARY KEY,
    ProduitId int NOT NULL,
    Texte nvarchar(500) NULL,
    Note real NULL
);
