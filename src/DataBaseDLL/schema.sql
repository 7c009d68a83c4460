-- Tables and stored procedures that DataBaseDLL calls, in PostgreSQL's dialect.

CREATE TABLE IF NOT EXISTS DATA_CABLE_FORCE (SENSOR_ID numeric, COMPONENT_ID numeric, DATA double precision);
CREATE TABLE IF NOT EXISTS DATA_STRAIN (SENSOR_ID numeric, COMPONENT_ID numeric, DATA double precision);
CREATE TABLE IF NOT EXISTS CABLE_FORCE (ID numeric, DATA double precision, STATUS varchar(50), MARK double precision, STRUCTURE_ID numeric);
CREATE TABLE IF NOT EXISTS CABLE_FORCE_BOOM (ID numeric, DATA double precision, STATUS varchar(50), MARK double precision, STRUCTURE_ID numeric);
CREATE TABLE IF NOT EXISTS ASSESS_REFERENCE_VALUE (COMPONENT_ID numeric, ASSESS_REFERENCE_VALUE_TIME timestamp, VALUE numeric);

CREATE OR REPLACE PROCEDURE I_DATA_CABLE_FORCE(v_SENSOR_ID numeric, v_COMPONENT_ID numeric, v_DATA double precision)
LANGUAGE sql AS 'INSERT INTO DATA_CABLE_FORCE VALUES (v_SENSOR_ID, v_COMPONENT_ID, v_DATA)';

CREATE OR REPLACE PROCEDURE I_DATA_STRAIN(v_SENSOR_ID numeric, v_COMPONENT_ID numeric, v_DATA double precision)
LANGUAGE sql AS 'INSERT INTO DATA_STRAIN VALUES (v_SENSOR_ID, v_COMPONENT_ID, v_DATA)';

CREATE OR REPLACE PROCEDURE i_cable_force(v_ID numeric, v_DATA double precision, v_STATUS varchar, v_MARK double precision, v_STRUCTURE_ID numeric)
LANGUAGE sql AS 'INSERT INTO CABLE_FORCE VALUES (v_ID, v_DATA, v_STATUS, v_MARK, v_STRUCTURE_ID)';

CREATE OR REPLACE PROCEDURE i_cable_force_boom(v_ID numeric, v_DATA double precision, v_STATUS varchar, v_MARK double precision, v_STRUCTURE_ID numeric)
LANGUAGE sql AS 'INSERT INTO CABLE_FORCE_BOOM VALUES (v_ID, v_DATA, v_STATUS, v_MARK, v_STRUCTURE_ID)';
