-- The local database, for MariaDB standing in for the local SQL Server database.
-- Load with: mysql < src/schema.sql   (then src/seed.sql for the sample data)
CREATE DATABASE IF NOT EXISTS BlueADL;
USE BlueADL;

CREATE USER IF NOT EXISTS 'tray'@'localhost' IDENTIFIED BY 'tray';
CREATE USER IF NOT EXISTS 'tray'@'127.0.0.1' IDENTIFIED BY 'tray';
GRANT ALL ON BlueADL.* TO 'tray'@'localhost';
GRANT ALL ON BlueADL.* TO 'tray'@'127.0.0.1';

CREATE TABLE IF NOT EXISTS BTVehicles (
	VehicleID INT AUTO_INCREMENT PRIMARY KEY,
	BTSerialNumber VARCHAR(50) NOT NULL UNIQUE,
	Name VARCHAR(100) NOT NULL DEFAULT '',
	OnWeb TINYINT(1) NOT NULL DEFAULT 0,
	UTCOffset SMALLINT NOT NULL DEFAULT -5,
	UsesDaylightSavings TINYINT(1) NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS History (
	HistoryID INT AUTO_INCREMENT PRIMARY KEY,
	SerialNumber VARCHAR(50) NOT NULL,
	EventType CHAR(1) NOT NULL,
	StartDate DATE NOT NULL,
	StartTime TIME NOT NULL,
	StopDate DATE NULL,
	StopTime TIME NULL,
	Latitude DOUBLE NOT NULL DEFAULT 0,
	Longitude DOUBLE NOT NULL DEFAULT 0,
	MaximumSpeed DOUBLE NOT NULL DEFAULT 0,
	Distance DOUBLE NOT NULL DEFAULT 0,
	StopIdle DOUBLE NOT NULL DEFAULT 0,
	Heading INT NOT NULL DEFAULT 0,
	KeyOnStartFlag TINYINT(1) NOT NULL DEFAULT 0,
	InvalidIgnitionFlag TINYINT(1) NOT NULL DEFAULT 0,
	FixFailureFlag TINYINT(1) NOT NULL DEFAULT 0,
	SignalStrengthWarningFlag TINYINT(1) NOT NULL DEFAULT 0,
	EventValue TINYINT(1) NOT NULL DEFAULT 0,
	CanUploadFlag TINYINT(1) NOT NULL DEFAULT 1
);

-- One row: the portal client this computer uploads for (0 while none is set), the sync
-- interval in minutes and the pin code.
CREATE TABLE IF NOT EXISTS Settings (
	ClientID INT NOT NULL DEFAULT 0,
	SyncInterval INT NOT NULL DEFAULT 15,
	PinCode VARCHAR(20) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS AppVersions (
	AppName VARCHAR(50) PRIMARY KEY,
	Version VARCHAR(20) NOT NULL
);

DELIMITER //
CREATE OR REPLACE PROCEDURE spGetVehicleTimeZone(IN VehicleID INT)
BEGIN
	SELECT v.UTCOffset, v.UsesDaylightSavings FROM BTVehicles v WHERE v.VehicleID = VehicleID;
END//
CREATE OR REPLACE PROCEDURE pass_GetNewVehicles()
BEGIN
	SELECT BTSerialNumber AS MAN, Name FROM BTVehicles WHERE OnWeb = 0 ORDER BY BTSerialNumber;
END//
CREATE OR REPLACE PROCEDURE pass_UpdateVehicleOnWeb(IN BTSerial VARCHAR(50))
BEGIN
	UPDATE BTVehicles SET OnWeb = 1 WHERE BTSerialNumber = BTSerial;
END//
CREATE OR REPLACE PROCEDURE pass_UpdateLocalVehicleName(IN Name VARCHAR(100), IN BTSerial VARCHAR(50), OUT Result BOOLEAN)
BEGIN
	SET Result = EXISTS (SELECT 1 FROM BTVehicles WHERE BTSerialNumber = BTSerial);
	UPDATE BTVehicles v SET v.Name = Name WHERE v.BTSerialNumber = BTSerial;
END//
-- The rows, and in the order, that VehicleData.GetTripDataBatch selects, without its 50-row cap.
CREATE OR REPLACE PROCEDURE pass_GetTripData()
BEGIN
	SELECT History.* FROM History INNER JOIN BTVehicles ON History.SerialNumber = BTVehicles.BTSerialNumber
	WHERE BTVehicles.OnWeb = 1 AND DATEDIFF(CURDATE(), History.StartDate) < 45 AND History.CanUploadFlag = 1 AND History.EventType <> 'M'
	ORDER BY History.SerialNumber DESC, History.StartDate ASC, History.StartTime ASC, History.HistoryID ASC;
END//
CREATE OR REPLACE PROCEDURE pass_DeleteTripRecordByHistoryID(IN HistoryID INT, OUT Result BOOLEAN)
BEGIN
	DELETE FROM History WHERE History.HistoryID = HistoryID;
	SET Result = ROW_COUNT() > 0;
END//
CREATE OR REPLACE PROCEDURE spGetAppVersionAsString(IN AppName VARCHAR(50))
BEGIN
	SELECT a.Version FROM AppVersions a WHERE a.AppName = AppName;
END//
CREATE OR REPLACE PROCEDURE spGetPinCode()
BEGIN
	SELECT PinCode FROM Settings LIMIT 1;
END//
CREATE OR REPLACE PROCEDURE spGetClientID()
BEGIN
	SELECT ClientID FROM Settings LIMIT 1;
END//
CREATE OR REPLACE PROCEDURE spSetClientID(IN ClientID INT)
BEGIN
	UPDATE Settings s SET s.ClientID = ClientID;
END//
CREATE OR REPLACE PROCEDURE spGetSyncInterval()
BEGIN
	SELECT SyncInterval FROM Settings LIMIT 1;
END//
CREATE OR REPLACE PROCEDURE spSetSyncInterval(IN SyncInterval INT)
BEGIN
	UPDATE Settings s SET s.SyncInterval = SyncInterval;
END//
DELIMITER ;
