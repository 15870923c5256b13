CREATE TABLE IF NOT EXISTS welcomeimage (
    WelcomeImageID INT NOT NULL PRIMARY KEY,
    ProductLevelID INT NOT NULL,
    ImageFileName VARCHAR(255) NULL,
    ProductIDList VARCHAR(1000) NOT NULL,
    Ordering INT NOT NULL,
    UpdateDate DATETIME NOT NULL
);

CREATE TABLE IF NOT EXISTS products (
    ProductID INT NOT NULL PRIMARY KEY,
    ProductLevelID INT NOT NULL,
    ProductName1 VARCHAR(255) NOT NULL
);
