-- The tables of Device_Admin.EFModel; run.sh loads this file at every start.
CREATE TABLE IF NOT EXISTS deviceplace (id serial PRIMARY KEY, name text);
CREATE TABLE IF NOT EXISTS device (id serial PRIMARY KEY, name text, mode text, brand text, num int, price numeric(18, 2), placeid int);
CREATE TABLE IF NOT EXISTS deviceinout (id serial PRIMARY KEY, deviceid int REFERENCES device (id) ON DELETE CASCADE, behavior text, dtime text, num int);
CREATE TABLE IF NOT EXISTS devicedetails (id serial PRIMARY KEY, deviceid int REFERENCES device (id) ON DELETE CASCADE, period int, amount int);
