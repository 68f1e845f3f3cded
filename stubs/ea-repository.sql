-- Stand-in for the schema of an Enterprise Architect (EA) repository in PostgreSQL: only the tables and
-- columns that RepositoryAccess reads, with EA's own names, and a tiny example model.
DROP TABLE IF EXISTS t_object;
DROP TABLE IF EXISTS t_package;

CREATE TABLE t_package (
	package_id integer PRIMARY KEY,
	name varchar(255),
	parent_id integer NOT NULL DEFAULT 0,
	notes text,
	ea_guid varchar(40) UNIQUE,
	tpos integer NOT NULL DEFAULT 0
);

CREATE TABLE t_object (
	object_id integer PRIMARY KEY,
	object_type varchar(255),
	name varchar(255),
	note text,
	package_id integer NOT NULL,
	ea_guid varchar(40) UNIQUE,
	tpos integer NOT NULL DEFAULT 0
);

INSERT INTO t_package (package_id, name, parent_id, notes, ea_guid, tpos) VALUES
	(1, 'Shop', 0, 'Model of a small web shop.', '{6A1D0E3C-1F4B-4C59-9F0A-000000000001}', 0),
	(2, 'Requirements', 1, 'What the shop must do.', '{6A1D0E3C-1F4B-4C59-9F0A-000000000002}', 0),
	(3, 'Design', 1, 'Classes & components <core>.', '{6A1D0E3C-1F4B-4C59-9F0A-000000000003}', 1),
	(4, 'Orders', 3, 'Ordering and payment.', '{6A1D0E3C-1F4B-4C59-9F0A-000000000004}', 0),
	(5, 'Library', 0, 'Shared building blocks.', '{6A1D0E3C-1F4B-4C59-9F0A-000000000005}', 1);

INSERT INTO t_object (object_id, object_type, name, note, package_id, ea_guid, tpos) VALUES
	(1, 'Package', 'Design', NULL, 1, '{6A1D0E3C-1F4B-4C59-9F0A-000000000003}', 1),
	(2, 'Requirement', 'Browse catalogue', 'Customers can browse the catalogue.', 2, '{6A1D0E3C-1F4B-4C59-9F0A-000000000102}', 0),
	(3, 'Class', 'Customer', 'A person who buys.', 3, '{6A1D0E3C-1F4B-4C59-9F0A-000000000103}', 0),
	(4, 'Class', 'Order', 'Items a customer buys together.', 4, '{6A1D0E3C-1F4B-4C59-9F0A-000000000104}', 1),
	(5, 'Class', 'Payment', NULL, 4, '{6A1D0E3C-1F4B-4C59-9F0A-000000000105}', 0);
