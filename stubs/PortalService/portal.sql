-- Data of the web-service stand-in (stubs/PortalService): accounts, the latest versions of the
-- local applications, the vehicles on the portal (NameChanged: renamed on the portal and not
-- yet confirmed), pin codes, and every record received. Loading it again resets the data.
CREATE DATABASE IF NOT EXISTS Portal;
USE Portal;
CREATE USER IF NOT EXISTS 'portal'@'localhost' IDENTIFIED BY 'portal';
CREATE USER IF NOT EXISTS 'portal'@'127.0.0.1' IDENTIFIED BY 'portal';
GRANT ALL ON Portal.* TO 'portal'@'localhost';
GRANT ALL ON Portal.* TO 'portal'@'127.0.0.1';

CREATE TABLE IF NOT EXISTS Accounts (ClientID INT PRIMARY KEY, UserName VARCHAR(50) NOT NULL UNIQUE, Password VARCHAR(50) NOT NULL);
CREATE TABLE IF NOT EXISTS LatestVersions (AppName VARCHAR(50) PRIMARY KEY, Major INT NOT NULL, Minor INT NOT NULL, Revision INT NOT NULL);
CREATE TABLE IF NOT EXISTS Vehicles (BTSerial VARCHAR(50) PRIMARY KEY, ClientID INT NOT NULL, Name VARCHAR(100) NOT NULL, NameChanged TINYINT(1) NOT NULL DEFAULT 0);
CREATE TABLE IF NOT EXISTS PinCodes (ClientID INT PRIMARY KEY, Pin VARCHAR(20) NOT NULL);
CREATE TABLE IF NOT EXISTS Records (RecordID INT AUTO_INCREMENT PRIMARY KEY, Operation VARCHAR(30) NOT NULL, DeviceID VARCHAR(50) NOT NULL, EventTime VARCHAR(40) NOT NULL, Received TIMESTAMP NOT NULL DEFAULT CURRENT_TIMESTAMP, Record TEXT NOT NULL);

DELETE FROM Accounts;
INSERT INTO Accounts VALUES (1001, 'demo', 'demo');
DELETE FROM LatestVersions;
INSERT INTO LatestVersions VALUES ('Passive Uploader', 1, 2, 2), ('Passive Downloader', 1, 1, 0);
DELETE FROM Vehicles;
INSERT INTO Vehicles VALUES ('BT-1001', 1001, 'Truck One', 1), ('BT-1003', 1001, 'Van 3', 0);
DELETE FROM PinCodes;
DELETE FROM Records;
